/*
 * Holds the app's store identity, remembers in PlayerPrefs whether the rate-me prompt has been
 * used, and opens the store page for rating.
 */
using UnityEngine;
using PromotSystem;

public class AppInfos :MonoBehaviour {
    public string AndroidBundleID;
    public string iOSAppID;
    public string appMarkDetailUrl = string.Empty;
    public string ratemePrefsKey = "ratemeDisabled";

    /// <summary>
    /// Stored as 1 or 0 under ratemePrefsKey; a missing key reads as not disabled.
    /// </summary>
    public bool IsRatemeDisabled
    {
        get { return PlayerPrefs.GetInt(ratemePrefsKey,0) == 1; }
        set { PlayerPrefs.SetInt(ratemePrefsKey,value?1:0); }
    }
    public void ResetRateme()
    {
        IsRatemeDisabled = false;
    }
    public void ShowGameRatePage()
    {
        IsRatemeDisabled = true;
        PromotPlatForm.OpenMarketPage(GetGameMarketUrl());
    }
    public string GetGameMarketUrl()
    {
        string marketUrl = appMarkDetailUrl;
        if (string.IsNullOrEmpty(marketUrl))
        {
            AndroidBundleID = GetBundleIdentifier();
            marketUrl = "market://details?id=" + AndroidBundleID;
        }
        Debug.Log("app Page:" + marketUrl);
        return marketUrl;
    }

    public static string GetBundleIdentifier()
    {
        return GoogleAnalyticsV4.GetBundleIdentifier();
    }
}
