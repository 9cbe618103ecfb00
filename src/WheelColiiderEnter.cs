/*
 * Tracks which collider this wheel touches and sends OnWheelHitEnter to a newly touched object and
 * OnWheelHitExit to the one it left, with target falling back to the wheel's own object when
 * nothing is touched.
 */
using UnityEngine;

public class WheelColiiderEnter : MonoBehaviour {
    public WheelCollider wheel;
    public bool hasHit;
    public GameObject target;
    public WheelHit hit;

    WheelFrictionCurve forwardFrictionCurve;
    WheelFrictionCurve sidewaysFrictionCurve;
    private RCCCarControllerV2 carController;
    public PhysicMaterial groundMaterial;
    // Use this for initialization
    void Start () {
        if (GetComponent<WheelCollider>() != null) {
            wheel = GetComponent<WheelCollider>();
        } else {
            // Without a WheelCollider the component disables itself, so Update never runs.
            enabled = false;
        }
        target = gameObject;
        carController = GetComponentInParent<RCCCarControllerV2>();
        groundMaterial = carController.GetComponent<BoxCollider>().material;
    }
	
	// Update is called once per frame
	void Update () {
        if (wheel.GetGroundHit(out hit)) {
            // A change of ground sends exit to the previous object and clears hasHit, so enter is
            // sent to the new one below.
            if (target != hit.collider.gameObject) {
                target.SendMessage("OnWheelHitExit", SendMessageOptions.DontRequireReceiver);
                target = hit.collider.gameObject;
                hasHit = false;
            }
            // hasHit makes enter fire once per contact instead of every frame.
            if (!hasHit) {
                hit.collider.gameObject.SendMessage("OnWheelHitEnter", SendMessageOptions.DontRequireReceiver);
            }
            hasHit = true;

        } else {
            if (hasHit) {
                target.SendMessage("OnWheelHitExit", SendMessageOptions.DontRequireReceiver);
            }
            target = gameObject;
            hasHit = false;
        }
	}
}
