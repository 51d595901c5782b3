/*
 * Drives the player's car every frame by turning device tilt into sideways force and the `count`
 * value into forward force on the Rigidbody. UI handlers (Accelerate, brake, NormalAcceleration,
 * nos) set static flags that Update reads to ramp `count` up or down toward different caps. While
 * the run is live, Update also builds score, distance and near-miss counts, converts them to coins
 * and writes the high score and coin balance to PlayerPrefs. Collisions either snap the car to x=0
 * and blink the traffic, end the game with an explosion, or flag a hit that Update turns into a
 * slowdown. In time-trial mode a 60-second countdown ends the run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;


public class PlayerMovement1 : MonoBehaviour
{

	public GameObject[] cars;

    public AudioClip raceclip, raceNormal, raceconstant, breakclip;
    public AudioClip explosiosSound;
    AudioSource audioSource;
    //for score
    public Text scoreText, distanceText, speedText, NearMissText, CoinscoreText, CoindistanceText, CoinTotal, CoinNearMissText;
	/// <summary>
	/// Coin balance read at Start; every live frame stores this plus the run's total, so the stored
	/// value is rewritten rather than added to repeatedly.
	/// </summary>
	int prevCoins;
    public GameObject nearMiss, allcars;
    
    float DisttoCal, scoreToCal;
    int n_miss;



    
    /// <summary>
    /// Forward (z) force component, multiplied by 80 when applied; the accelerate, brake, coast and
    /// nitro branches in Update move it toward different limits.
    /// </summary>
    public float count = 0.0f, ji;
    public static bool IsAccelerate, IsBrake, gameOver = false;
    public GameObject[] BrakeLight;
    public GameObject exp;
    public static bool NO2;
    public GameObject nosCamera;
    public GameObject[] NosObj;
    public bool isHit = false;//to check if hit or not if hit by an vehicle start cor rotine slow and prv position
    private bool isTime = false;
    public GameObject time;
    public Text timetext;
    public bool jump;
    float moveHorizontal;
    float BrakeSpeed = 3f;
    public float NormalSpeed = 5f;
    /// <summary>
    /// Cap for `count` under acceleration; nos raises it to 250, and nitro lets `count` climb to
    /// speed + 50.
    /// </summary>
    float speed = 100f;
    float timer = 60f;
    Coroutine accSoundRoutine;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = raceNormal;
        audioSource.Play();
        // Static fields keep their value across scene loads, so the flag is cleared here for each
        // new run.
        gameOver = false;
        scoreToCal = 0;
        cars[Garage.currentCar].SetActive(true);
        prevCoins = PlayerPrefs.GetInt("coins");
        //for time Trial
        time.SetActive(false);
        if (MainMenu.modes == "TimeTrial")
        {
            isTime = true;

        }

    }

    void Update()
    {
        // This runs before the force vector is built, so after game over the forward force is zero
        // in every frame.
        if (gameOver)
        {
            count = 0;
            NormalSpeed = 0;
        }

        // Once the timer drops below zero the live block below sets gameOver.
        if (isTime && timer >= 0)
        {
            timer -= Time.deltaTime;
            time.SetActive(true);
        }

        if (!gameOver)
        {
            timetext.text = timer.ToString("F0");
            if (timer <= 0)
            {
                gameOver = true;
            }
            // Distance from (0,0,0.3) is divided by 1000, and the coin value is that times 100;
            // e.g. a car about 1500 units away shows 1.50 and earns 150 distance coins.
            DisttoCal = Vector3.Distance(new Vector3(0, 0, 0.3f), transform.position) / 1000f;
            distanceText.text = DisttoCal.ToString("F2");
            float CoinDist = DisttoCal * 100;
            CoindistanceText.text = CoinDist.ToString("F0");

            speedText.text = GetComponent<Rigidbody>().velocity.magnitude.ToString("F0");


            // Score grows per frame: 5 while accelerating at speed 100 or more, 2 below that, 0.25
            // when not accelerating.
            if (IsAccelerate)
            {
                if (GetComponent<Rigidbody>().velocity.magnitude < 100)
                {
                    scoreToCal += 2f;
                }
                else
                {
                    scoreToCal += 5f;
                }





            }
            else
            {
                scoreToCal += 0.25f;
            }

            scoreText.text = scoreToCal.ToString("F0");



            // Coins are score/10 + distance coins + 20 per near miss; e.g. score 500, 150 distance
            // coins and 3 near misses give 50 + 150 + 60 = 260.
            float CoinScore = scoreToCal / 10;
            CoinscoreText.text = CoinScore.ToString("F0");
            if (PlayerPrefs.GetInt("highscore") < scoreToCal)
            {
                PlayerPrefs.SetInt("highscore", (int)scoreToCal);
            }

            NearMissText.text = n_miss.ToString("F0");
            float CoinNearMiss = n_miss * 20;
            CoinNearMissText.text = CoinNearMiss.ToString("F0");

			float totalCoins = CoinScore + CoinDist + CoinNearMiss;
			CoinTotal.text = totalCoins.ToString("F0");

			PlayerPrefs.SetInt("coins",(int)totalCoins + prevCoins);
        }
        // OnCollisionEnter sets isHit for a low-force hit; dropping `count` to 10 here slows the
        // car, and the flag is cleared so it acts once.
        if (isHit)
        {
            audioSource.clip = raceNormal;
            audioSource.Play();
            count = 10;
            isHit = false;
        }


        // Tilt beyond ±0.5 is eased slightly toward ±1 by deltaTime/6 each frame.
        float ax = Input.acceleration.x;
        if (ax < -0.5 && ax < 0.0f)
            ax = Mathf.Lerp(ax, -1.0f, Time.deltaTime / 6.0f);
        else if (ax > 0.5)
            ax = Mathf.Lerp(ax, 1.0f, Time.deltaTime / 6.0f);

        float ax2 = Input.GetAxis("Horizontal");
        if (ax2 < -0.5 && ax2 < 0.0f)
            ax2 = Mathf.Lerp(ax2, -1.0f, Time.deltaTime / 6.0f);
        else if (ax2 > 0.5)
            ax2 = Mathf.Lerp(ax2, 1.0f, Time.deltaTime / 6.0f);

        // Steering gain rises with speed: ×10 below 50, ×30 from 50 to 80, ×40 from 80 to 150, ×50
        // above; at exactly 50 or 80 no branch matches and the previous frame's value is reused.
        if ((GetComponent<Rigidbody>().velocity.magnitude) < 50) { 
            moveHorizontal = ax * 10;
        }else if ((GetComponent<Rigidbody>().velocity.magnitude) > 50 &&
          (GetComponent<Rigidbody>().velocity.magnitude) < 80)
        {
            moveHorizontal = ax * 30;
        }
        else if ((GetComponent<Rigidbody>().velocity.magnitude) > 80 &&
          (GetComponent<Rigidbody>().velocity.magnitude) < 150)
        {
            moveHorizontal = ax * 40;
        }
        else if ((GetComponent<Rigidbody>().velocity.magnitude) > 80)
        {
            moveHorizontal = ax * 50;
        }

        Vector3 movement = new Vector3(moveHorizontal, 0.0f, count);

        print(GetComponent<Rigidbody>().velocity);
        // With `count` at 20 the forward force is 20 × 80 = 1600.
        GetComponent<Rigidbody>().AddForce(movement * 80);


        // Nitro adds 1 per frame up to speed + 50 (300 after nos); if IsAccelerate is also set,
        // the branch below clamps `count` back to speed in the same frame.
        if (NO2)
        {
            if (count <= speed + 50)
            {
                count++;
            }
            else
            {
                count = speed + 50;
            }
        }

        if (IsAccelerate)
        {
            foreach (GameObject brkL in BrakeLight)
            {
                brkL.SetActive(false);
            }
            // Accelerating adds 0.15 per frame until `count` passes speed, then holds it at speed.
            if (count <= speed)
            {
                count = count + 0.15f;
            }
            else
            {
                count = speed;
            }
        }
        else if (IsBrake)
        {

            foreach (GameObject brkL in BrakeLight)
            {
                brkL.SetActive(true);
            }

            // Below speed 10 the brake flag clears and the idle clip restarts, so the next frame
            // takes the coasting branch.
            if (GetComponent<Rigidbody>().velocity.magnitude <= 10)
            {
                IsBrake = false;

            }

            if (GetComponent<Rigidbody>().velocity.magnitude <= 10)
            {
                audioSource.clip = raceNormal;
                audioSource.Play();
            }

            // Braking removes 3 per frame down to a floor of BrakeSpeed (3).
            if (count > BrakeSpeed)
            {
                count -= 3;
            }
            else
            {
                count = BrakeSpeed;
            }
        }
        else

        {
            foreach (GameObject brkL in BrakeLight)
            {
                brkL.SetActive(false);
            }
            // Coasting removes 0.5 per frame down to NormalSpeed (5, or 0 after game over).
            if (count > NormalSpeed)
            {
                count -= .5f;
            }
            else
            {
                count = NormalSpeed;
            }
        }
    }


    /// <summary>
    /// NormalAcceleration turns the flag and visuals off again, but speed stays at 250 because
    /// nothing here restores it.
    /// </summary>
    public void nos()
    {
        speed = 250;
        NO2 = true;
        nosCamera.SetActive(true);
        foreach (GameObject nos in NosObj)
        {
            nos.SetActive(true);
        }
    }

    /// <summary>
    /// A "Vehicles" object leaving the player's trigger counts as a near miss and fires the
    /// near-miss animation.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Vehicles")
        {
            nearMiss.GetComponent<Animator>().SetTrigger("n_miss");
            n_miss++;
        }
    }

    /// <summary>
    /// The first branch applies only when the other object is at x &gt; 0 and the car is slower
    /// than 50; otherwise a `count` above 50 ends the game, and anything else becomes an isHit
    /// slowdown handled in Update.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation
                                          | RigidbodyConstraints.FreezePositionY;
        if (col.transform.position.x > 0 && GetComponent<Rigidbody>().velocity.magnitude < 50)
        {
            transform.position = new Vector3(0, transform.position.y, transform.position.z);
            audioSource.clip = raceNormal;
            audioSource.Play();
            if (accSoundRoutine != null)
                StopCoroutine(accSoundRoutine);
            StartCoroutine(reset());
        }

        else if (count > 50)
        {
            if (accSoundRoutine != null)
                StopCoroutine(accSoundRoutine);
			audioSource.clip = explosiosSound;
			audioSource.Play();
			    gameOver = true;
            exp.transform.position = gameObject.transform.position;
            CameraFollw.camov = true;
            exp.SetActive(true);
					
        }
        else
        {
            isHit = true;
        }
    }

    /// <summary>
    /// Turns off every traffic child's BoxCollider, blinks the traffic root on and off over seven
    /// 0.15 s waits (1.05 s), then turns the colliders back on so the player cannot collide during
    /// the blink.
    /// </summary>
    IEnumerator reset()
    {
		for (int i = 0; i < allcars.transform.childCount; i++) {
			GameObject child = allcars.transform.GetChild (i).gameObject;
			if(child != null)
				child.GetComponent<BoxCollider>().enabled = false;
		}

		allcars.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(false);
        yield return new WaitForSeconds(0.15f);

        allcars.SetActive(true);
        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(false);
        yield return new WaitForSeconds(0.15f);

        allcars.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(true);
        yield return new WaitForSeconds(0.15f);

        allcars.SetActive(false);
        yield return new WaitForSeconds(0.15f);
        allcars.SetActive(true);

		for (int i = 0; i < allcars.transform.childCount; i++) {
			GameObject child = allcars.transform.GetChild (i).gameObject;

			if(child != null)
				child.GetComponent<BoxCollider>().enabled = true;
		}
    }
   
    /// <summary>
    /// Ignored while braking; below speed 50 `count` jumps to 20 for a quick start, and the
    /// coroutine handle is kept so later calls can stop the sound sequence.
    /// </summary>
    public void Accelerate()
    {
        if (!IsBrake)
        {
            if (GetComponent<Rigidbody>().velocity.magnitude < 50)
                count = 20;

            accSoundRoutine = StartCoroutine(accSound());

            IsAccelerate = true;
            jump = true;
        }


    }

    IEnumerator accSound()
    {
        audioSource.clip = raceclip;
        audioSource.Play();
        // Switches to the looping clip 0.05 s before the start-up clip ends.
        yield return new WaitForSeconds(audioSource.clip.length - .05f);
        audioSource.clip = raceconstant;
        audioSource.Play();
    }

    public void brake()
    {
        // Gives an immediate one-step drop; the brake branch in Update then does the steady
        // slowdown.
        count--;
        audioSource.clip = breakclip;
        audioSource.Play();
        IsBrake = true;
    }

    /// <summary>
    /// Release handler: stops the acceleration sound sequence and clears the acceleration, brake
    /// and nitro flags together.
    /// </summary>
    public void NormalAcceleration()
    {
        if (accSoundRoutine != null)
            StopCoroutine(accSoundRoutine);
        audioSource.clip = raceNormal;
        audioSource.Play();


        jump = false;
        IsAccelerate = false;
        IsBrake = false;
        NO2 = false;
        nosCamera.SetActive(false);

        foreach (GameObject nos in NosObj)
        {
            nos.SetActive(false);
        }
    }




}
