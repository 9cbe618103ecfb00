/*
 * Opens two door tweens when any collider enters; Awake moves this object up one parent level.
 */
using UnityEngine;

public class StationDoor : MonoBehaviour {
	public UITween[] doors;
	// Use this for initialization
	void Awake () {
		transform.parent = transform.parent.parent;
	}
	void OnTriggerEnter(Collider other) {
		doors [0].Show ();
		doors [1].Show ();
	}
}
