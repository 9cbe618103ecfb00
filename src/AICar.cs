/*
 * Steers a car along linked RoadPoint waypoints by turning toward the current one and moving to
 * its next within 3 units, while physics steps hold speed 10 and press it down.
 */
using UnityEngine;

public class AICar : MonoBehaviour {

    public RoadPoint point;
    Vector3 oldRotation;
    Vector3 saveangle;
	void Start () {
	
	}
	
	// Update is called once per frame
    void Update () {
        if (point==null) {
            return;
        }
        // LookAt only measures the yaw to the target; the old rotation is put back so the actual
        // turn is capped at 100 degrees per second.
        oldRotation=transform.eulerAngles;
        transform.LookAt(point.transform);
        saveangle = transform.eulerAngles;
        transform.eulerAngles = oldRotation;
        saveangle.x = 0;
        saveangle.z = 0;
        transform.rotation =  Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(saveangle), 100 * Time.deltaTime);
        if (Vector3.Distance(transform.position, point.transform.position)<3) {
            point = point.next;
        }
    }

    void FixedUpdate() {
        GetComponent<Rigidbody>().velocity=transform.forward * 10;
        GetComponent<Rigidbody>().AddForce(-transform.up*10000);
        
    }
}
