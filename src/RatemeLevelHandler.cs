using System;
using UnityEngine;

/// <summary>
/// Counts the levels played (each level once, kept in PlayerPrefs) and, when a level completion
/// makes the count reach firstShowLevelCount and every showInterval levels after it, shows the
/// rating view in the message box, unless rating is turned off. The completion callback runs when
/// the rating view closes, or at once when no view is shown.
/// </summary>
public class RatemeLevelHandler : MonoBehaviour
{
    private const string playedCountKey = "RatemePlayedLevelCount";
    private const string playedLevelKey = "RatemePlayedLevel_";

    private static RatemeLevelHandler instance;

    public int firstShowLevelCount = 3;
    public int showInterval = 5;
    public string ratemeViewResource = "RatemeView";

    private Action waitingCallback;

    public static RatemeLevelHandler Instance
    {
        get { return GetInstance(); }
    }

    public static RatemeLevelHandler GetInstance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<RatemeLevelHandler>();
        }
        if (instance == null)
        {
            instance = new GameObject(typeof(RatemeLevelHandler).Name).AddComponent<RatemeLevelHandler>();
            DontDestroyOnLoad(instance.gameObject);
        }
        return instance;
    }

    public static int PlayedLevelCount()
    {
        return PlayerPrefs.GetInt(playedCountKey, 0);
    }

    public void CompleteLevel(string level, Action callback)
    {
        bool newLevel = PlayerPrefs.GetInt(playedLevelKey + level, 0) == 0;
        if (newLevel)
        {
            PlayerPrefs.SetInt(playedLevelKey + level, 1);
            PlayerPrefs.SetInt(playedCountKey, PlayedLevelCount() + 1);
        }
        int count = PlayedLevelCount();
        bool due = newLevel && count >= firstShowLevelCount && (count - firstShowLevelCount) % Mathf.Max(1, showInterval) == 0;
        Debug.Log(string.Format("CompleteLevel {0} --> played {1}, rateme due {2} --> Time : {3}", level, count, due, Time.time));

        if (due && !SDKManager.Instance().IsRatemeDisabled())
        {
            waitingCallback = callback;
            MessageBox.Instance().ShowView(ratemeViewResource);
        }
        else if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Runs the callback waiting for the rating view to close, once.
    /// </summary>
    public void OnRatemeDialogClose()
    {
        Action callback = waitingCallback;
        waitingCallback = null;
        if (callback != null)
        {
            callback();
        }
    }
}
