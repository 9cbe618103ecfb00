using UnityEngine;

/// <summary>
/// Holds the waypoints passengers walk along to board.
/// </summary>
public class BusRoadInfo : MonoBehaviour {

    public Transform[] list;
	// Use this for initialization
	void Start () {
	
	}
}
