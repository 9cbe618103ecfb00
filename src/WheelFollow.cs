using UnityEngine;

public class WheelFollow : MonoBehaviour
{
    public WheelCollider wheel;
    private Vector3 pos;
    private Quaternion rot;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copies the collider's simulated pose onto this mesh each frame, so the visible wheel
        // follows suspension and spin.
        wheel.GetWorldPose(out pos, out rot);
        transform.position = pos;
        transform.rotation = rot;
    }
}
