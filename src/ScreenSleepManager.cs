/*
 * Keeps the screen awake while the app has focus or resumes, and hands sleep timing back to the
 * system setting on pause, focus loss and quit. Each direction can be switched off in the
 * inspector, in which case the timeout is left as it is. Start keeps the first instance alive
 * across scenes and destroys any later duplicates.
 */
using UnityEngine;

public class ScreenSleepManager : MonoBehaviour {

    [SerializeField]
    private bool disableScreenSleepWhenFocuson = true;

    [SerializeField]
    private bool enableScreenSlepWhenQuit = true;

    private static ScreenSleepManager _instance = null;
    private void Reset()
    {
        this.gameObject.name = typeof(ScreenSleepManager).ToString();
    }
    // Use this for initialization
    void Start () {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }
	
	void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
        {
            SetScreenNeverSleep();
        }
        else
        {
            SetScreenSleepWithSystemSetting();
        }
        Debug.Log("OnApplicationPause : " + pauseStatus + " Sleep Time Out " + Screen.sleepTimeout);
    }

    void OnApplicationFocus(bool focusStatus)
    {
        if (focusStatus)
        {
            SetScreenNeverSleep();
        }
        else
        {
            SetScreenSleepWithSystemSetting();
        }
        Debug.Log("OnApplicationFocus : " + focusStatus + " Sleep Time Out " + Screen.sleepTimeout);
    }

    void OnApplicationQuit()
    {
        SetScreenSleepWithSystemSetting();
        Debug.Log("OnApplicationQuit : " + " Sleep Time Out " + Screen.sleepTimeout);
    }




    /// <summary>
    /// With disableScreenSleepWhenFocuson off, the current timeout stays unchanged.
    /// </summary>
    public void SetScreenNeverSleep()
    {
        if (disableScreenSleepWhenFocuson)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    }

    

	
	/// <summary>
	/// Quit, pause and focus loss all use this method, so the single enableScreenSlepWhenQuit flag
	/// controls all three.
	/// </summary>
	public void SetScreenSleepWithSystemSetting()
    {
         if(enableScreenSlepWhenQuit)
        {
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }
    }
}
