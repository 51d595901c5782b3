/*
 * Keeps a Rigidbody within a speed and lane limit during physics steps. FixedUpdate caps its speed
 * at 200 and clamps its x position to the range -12 to 12, zeroing its rotation once it reaches
 * either edge. Accelerate, brake and NormalAcceleration only set flags, and IsAccelerate is
 * static, so every Impulse shares it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Impulse : MonoBehaviour
{
    public static bool IsAccelerate = false;
    int i;
    private bool IsBrake;
    public float count = 500f;
    private float BrakeSpeed = 5f;
    private float NormalSpeed = 10f;
    private float speed = 1000f;
    public void Accelerate()
    {
        // Ignored while the brake flag is set; NormalAcceleration clears both flags.
        if (!IsBrake)
        {
           
            IsAccelerate = true;
        }
    }

    public void brake()
    {
        IsBrake = true;
    }

    public void NormalAcceleration()
    {
        IsAccelerate = false;
        IsBrake = false;
        i = 0;
    }

    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Rescales to length 200 while keeping the direction, so a velocity of (0, 0, 300) becomes
        // (0, 0, 200).
        if (GetComponent<Rigidbody>().velocity.magnitude > 200)
        {
            GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * 200f;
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
        var moveHorizontal =( simpleHorizontal * 5);
        GetComponent<Rigidbody>().position = new Vector3(Mathf.Clamp(GetComponent<Rigidbody>().position.x, -12, 12), GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
      
        // After the clamp above pins x to an edge, the rotation is reset to zero.
        if (transform.position.x <= -12 || transform.position.x >= 12)
         {
           
            transform.eulerAngles = new Vector3(0f, 0f, 0f);
         }
       
    }

   

}
