using UnityEngine;

/// <summary>
/// Empty behaviour; it adds nothing beyond its presence on an object.
/// </summary>
public class DangerTriger : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
