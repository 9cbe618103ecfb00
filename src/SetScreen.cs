using UnityEngine;
using PromotSystem;
public class SetScreen : MonoBehaviour {

	// Use this for initialization
	void Awake ()
	{
		
	}
	void Start()
	{
		// The computed size is never used.
		float baseSize = Screen.height * 1.6666666666f;
		Debug.Log ("SetScreen");
	}
}
