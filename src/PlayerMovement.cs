/*
 * Drives the player car by writing its Rigidbody velocity directly every frame. The z part comes
 * from count, the forward speed, and the x part from horizontal input scaled by a speed band.
 * Accelerate, brake, nos and NormalAcceleration set the static flags IsAccelerate, IsBrake and
 * NO2. Update reads these flags to ramp count toward a cap of 80 (130 with nitro), a braking floor
 * of 3 or a coasting floor of NormalSpeed. Collisions set the static gameOver and
 * CameraFollw.camov, and Start resets only gameOver.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour
{
    public float count = 0;
    private float vel;
    public float ji;
    public static bool IsAccelerate = false;
    public static bool IsBrake;
    public GameObject[] BrakeLight;
    public static bool NO2 = false;
    public bool isHit;
    public GameObject pick;
    public bool jump;
    private float moveHorizontal;


    private float BrakeSpeed =3f;
    public float NormalSpeed = 5f;
    private float speed = 80f;
    public static bool gameOver = false;
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Vehicles")
        {
            print("nearmiss");
        }

    }
    /// <summary>
    /// Any contact first freezes rotation and vertical position; the checks below then decide
    /// whether the game ends.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY;


        // A collider whose position has x above 0 ends the game and zeroes count, whatever the
        // speed.
        if (col.transform.position.x > 0)
        {
            gameOver = true;
            CameraFollw.camov = true;
            count = 0;
        }
        // Above speed 5 the car is also deactivated. At lower speeds isHit is set instead, and
        // Update zeroes count on its next frame.
        if (GetComponent<Rigidbody>().velocity.magnitude > 5)
        {
            gameOver = true;
            CameraFollw.camov = true;
            gameObject.SetActive(false);
            
        }
       else
        {
            isHit = true;
        }

    }

   

    public void nos()
    {
        NO2 = true;
    }
    /// <summary>
    /// Each call adds 1 to count at once; while IsBrake is set, the flags are left unchanged.
    /// </summary>
    public void Accelerate()
    {
        count++;
        if (!IsBrake)
        {
            IsAccelerate = true;
             jump = true;
        }
    }

    public void brake()
    {
        count--;
        IsBrake = true;
    }

    /// <summary>
    /// Clears every input flag, nitro included, so count decays by 0.5 per frame toward
    /// NormalSpeed.
    /// </summary>
    public void NormalAcceleration()
    {
        jump = false;
        IsAccelerate = false;
        IsBrake = false;
        NO2 = false;
        
    }

    void Start()
    {
        gameOver = false;
    }

    void Update()
    {
            if (isHit)
        {
            count = 0;
            isHit = false;
        }

    

        float moveHorizontalController = Input.acceleration.x;
        if (moveHorizontalController < -0.5f && moveHorizontalController < 0f)
        {
            moveHorizontalController = Mathf.Lerp(moveHorizontalController, -1f, Time.deltaTime / 6);
        }
        else if (moveHorizontalController > 0.5f)
        {
            moveHorizontalController = Mathf.Lerp(moveHorizontalController, 1f, Time.deltaTime / 6);
        }

        float simpleHorizontal = Input.GetAxis("Horizontal");
        if (simpleHorizontal < -0.5f && simpleHorizontal < 0f)
        {
            simpleHorizontal = Mathf.Lerp(simpleHorizontal, -1f, Time.deltaTime / 6);
        }
        else if (simpleHorizontal > 0.5f)
        {
            simpleHorizontal = Mathf.Lerp(simpleHorizontal, 1f, Time.deltaTime / 6);
        }
        // Steering gain grows with speed: 10 below 50, 20 between 50 and 80, 30 between 80 and
        // 150, and 40 at 150 or more. A magnitude of exactly 50 or 80 matches no branch, so
        // moveHorizontal keeps last frame's value.
        if (GetComponent<Rigidbody>().velocity.magnitude < 50)
        {
            moveHorizontal = simpleHorizontal * 10;
        }
        else if (GetComponent<Rigidbody>().velocity.magnitude > 50 && GetComponent<Rigidbody>().velocity.magnitude < 80)
        {
            moveHorizontal = simpleHorizontal * 20;
        }
        else if (GetComponent<Rigidbody>().velocity.magnitude > 80 && GetComponent<Rigidbody>().velocity.magnitude < 150)
        {
            moveHorizontal = simpleHorizontal * 30;
        }
        else if (GetComponent<Rigidbody>().velocity.magnitude > 80)
        {
            moveHorizontal = simpleHorizontal * 40;
        }

        // Velocity is overwritten every frame with both parts doubled. Count 80 with input 1 at
        // speed 60 gives (40, 0, 160).
        Vector3 movement = new Vector3(moveHorizontal, 0.0f, count);
       GetComponent<Rigidbody>().velocity = movement * 2f;
       
        // Nitro adds 1 per frame until count passes speed + 50, which is 130, then holds it there.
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
            foreach(GameObject bl in BrakeLight)
            {
                bl.SetActive(false);
            }
            if (count <= speed)
            {
                count += .5f;
            }
            else
            {
                count = speed;

            }
        }
        else if (IsBrake)
        {
            // Once speed drops to 10 or less the brake releases itself, so the next frame takes
            // the coasting branch and count is raised to NormalSpeed.
            if (GetComponent<Rigidbody>().velocity.magnitude <= 10)
            {
                IsBrake = false;
            }
            foreach (GameObject bl in BrakeLight)
            {
                bl.SetActive(true);
            }
            if (count > BrakeSpeed)
            {
                count -= 1.5f;
            }
            else
            {
                count = BrakeSpeed;

            }
        }

        else
        {
            foreach (GameObject bl in BrakeLight)
            {
                bl.SetActive(false);
            }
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
    }
