using UnityEngine;

/// <summary>
/// Keeps the race camera at the same offset from the car until the game is over.
/// </summary>
public class CameraFollw : MonoBehaviour
{
    public Transform car;
    public static bool camov;
    private Vector3 offset;

    void Start()
    {
        // Each race starts with the camera following; the offset is where the scene puts it.
        camov = false;
        offset = transform.position - car.position;
    }

    void LateUpdate()
    {
        // camov is set at game over, and the camera then stays where it is.
        if (!camov)
        {
            transform.position = car.position + offset;
        }
    }
}
