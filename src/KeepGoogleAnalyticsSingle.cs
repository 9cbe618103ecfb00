/*
 * Keeps one live instance: each Awake destroys the object that held the static slot before and
 * takes the slot over, so the newest copy survives.
 */
using UnityEngine;

public class KeepGoogleAnalyticsSingle : MonoBehaviour {
	public static KeepGoogleAnalyticsSingle KeepGoogleAnalyticsSingleInstance = null;
    public KeepGoogleAnalyticsSingle nowInstance;
    public static int count=0;



    [ContextMenu("CheckGoogleAnalyticsSingle")]
    void CheckGoogleAnalyticsSingle()
    {
        count++;
        // Appends a running count to the object name, so each instance can be told apart in the
        // hierarchy.
        name = name + "_" + count.ToString();
        if (KeepGoogleAnalyticsSingleInstance != null && KeepGoogleAnalyticsSingleInstance != this)
        {
            KeepGoogleAnalyticsSingleInstance.gameObject.name += "_Destroyed";
            Destroy(KeepGoogleAnalyticsSingleInstance.gameObject);
        }
        KeepGoogleAnalyticsSingleInstance = this;
    }
    void Awake()
    {
        CheckGoogleAnalyticsSingle();

    }
	void Start () {
	}
	
    void Update()
    {
        // Mirrors the static slot into a serialized field so it shows in the Inspector.
        nowInstance = KeepGoogleAnalyticsSingleInstance;
    }

}
