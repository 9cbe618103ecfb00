/*
 * Lines up a small car with this trigger. When a root object whose name contains "SmallCar" enters
 * while frontTrigger has no hits, that object becomes target; if its heading is within 30 degrees
 * of the trigger's, it is turned to the trigger's yaw and moved onto the trigger's forward centre
 * line. While keep is set, Update repeats the alignment every 0.1 s after a first 0.5 s wait, and
 * OnTriggerExit releases the target when it leaves.
 */
using UnityEngine;
using DG.Tweening;
public class PositionFixedTrigger : MonoBehaviour
{
    public GameObject target;
    public bool keep;
    public ParkTriger frontTrigger;
    float times = 0.5f;
  
    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {

        if (keep && target != null)
        {
            times -= Time.deltaTime;
            if (times < 0)
            {
                Vector3 targetDir = target.transform.forward;
                // Flattening both directions compares headings on the ground plane only, so pitch
                // does not affect the 30 degree test.
                targetDir.y = 0;
                Vector3 triggerDir = transform.forward;
                triggerDir.y = 0;
                if (Vector3.Angle(targetDir, triggerDir) < 30)
                {
                    target.transform.eulerAngles = new Vector3(target.transform.eulerAngles.x, transform.eulerAngles.y, target.transform.eulerAngles.z);
                    var tempPos = transform.InverseTransformPoint(target.transform.position);
                    // Zeroing local x shifts the car sideways onto the centre line while keeping
                    // its height and its distance along the line, so local (0.4, 0.2, 3) becomes
                    // (0, 0.2, 3).
                    tempPos.x = 0;
                    tempPos = transform.TransformPoint(tempPos);
                    target.transform.position = tempPos;
                }
                times = 0.1f;
            }

        }

    }
    void OnTriggerExit(Collider other)
    {
        if (target != null)
        {
            if (other.transform.root.gameObject == target)
            {
                target = null;
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {

        if (other.transform.root.name.Contains("SmallCar") && frontTrigger.hitCount == 0)
        {
            target = other.transform.root.gameObject;
            Vector3 targetDir = other.transform.forward;
            Vector3 triggerDir = transform.forward;
            if (Vector3.Angle(targetDir, triggerDir) < 30)
            {
                target.transform.eulerAngles = new Vector3(target.transform.eulerAngles.x, transform.eulerAngles.y, target.transform.eulerAngles.z);
                var tempPos = transform.InverseTransformPoint(target.transform.position);
                tempPos.x = 0;
                tempPos = transform.TransformPoint(tempPos);
                target.transform.position = tempPos;
                target.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, 0);
                // Speed is kept but redirected along the new facing, and spin is cleared, so the
                // car leaves the snap moving straight.
                target.GetComponent<Rigidbody>().velocity = target.transform.forward * target.GetComponent<Rigidbody>().velocity.magnitude;
            }
        }
    }
}
