using UnityEngine;
using PromotSystem;
public class SetScreen : MonoBehaviour {

	// Use this for initialization
	void Awake ()
	{
		
	}
	void Start()
	{
		Debug.Log ("SetScreen");
	}
}
