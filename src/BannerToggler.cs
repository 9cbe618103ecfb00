/*
 * Ties banner locking to this object's lifetime: when the flags are set it passes this GameObject
 * to SDKManager.LockBanner on enable and to SDKManager.UnLockBanner on disable.
 */
using UnityEngine;

public class BannerToggler : MonoBehaviour {

    public bool autoLockBanner;
    public bool autoUnLockBanner;
	// Use this for initialization
	void Start () 
    {
	
	}

    public void OnEnable()
    {
        if (autoLockBanner)
        {
            LockBanner();
        }
    }

    public void OnDisable()
    {
        if (autoUnLockBanner)
        {
            UnLockBanner();
        }
    }
    public void LockBanner()
    {
        LockBanner(this.gameObject);
    }

    public void UnLockBanner()
    {
        UnLockBanner(this.gameObject);
    }

    public void LockBanner(GameObject item)
    {
        SDKManager.LockBanner(item);
    }

    public void UnLockBanner(GameObject item)
    {
        SDKManager.UnLockBanner(item);
    }
}
