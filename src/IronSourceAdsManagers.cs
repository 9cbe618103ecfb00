using System;
using System.Collections.Generic;
using UnityEngine;
using PromotSystem;

/// <summary>
/// This game's wrapper over the IronSource SDK: one banner kept with its last position and size,
/// banner locks held by GameObjects that keep the banner hidden while any lock is held, and the
/// interstitial and rewarded video. Failed loads are retried every retryDelay seconds.
/// </summary>
public class IronSourceAdsManagers : MonoBehaviour
{
    private static IronSourceAdsManagers instance;

    public string appKey = string.Empty;
    public float retryDelay = 10f;

    public static IronSourceBannerPosition preBannerPosition = IronSourceBannerPosition.BOTTOM;
    public static PromotBannerType preBannerSize = PromotBannerType.BANNER;

    private static bool wantShowBanner = false;
    private static bool bannerLoaded = false;
    private static bool bannerShowing = false;
    private static readonly List<GameObject> lockItems = new List<GameObject>();

    private Action rewardCallback;
    private float nextRetryTime;

    public static IronSourceAdsManagers Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<IronSourceAdsManagers>();
        }
        if (instance == null)
        {
            instance = new GameObject(typeof(IronSourceAdsManagers).Name).AddComponent<IronSourceAdsManagers>();
        }
        return instance;
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        // A new manager starts a new session: no banner wanted or loaded yet.
        wantShowBanner = false;
        bannerLoaded = false;
        bannerShowing = false;

        IronSourceEvents.onBannerAdLoadedEvent += OnBannerAdLoaded;
        IronSourceEvents.onBannerAdLoadFailedEvent += OnBannerAdLoadFailed;
        IronSourceEvents.onInterstitialAdClosedEvent += OnInterstitialAdClosed;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewarded;

        IronSource.Agent.init(appKey);
        IronSource.Agent.loadInterstitial();
        nextRetryTime = Time.realtimeSinceStartup + retryDelay;
    }

    void OnDestroy()
    {
        if (instance != this)
        {
            return;
        }
        IronSourceEvents.onBannerAdLoadedEvent -= OnBannerAdLoaded;
        IronSourceEvents.onBannerAdLoadFailedEvent -= OnBannerAdLoadFailed;
        IronSourceEvents.onInterstitialAdClosedEvent -= OnInterstitialAdClosed;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= OnRewardedVideoAdRewarded;
        instance = null;
    }

    void Update()
    {
        if (Time.realtimeSinceStartup >= nextRetryTime)
        {
            nextRetryTime = Time.realtimeSinceStartup + retryDelay;
            if (wantShowBanner && !bannerLoaded)
            {
                RequestBanner();
            }
            if (!IronSource.Agent.isInterstitialReady())
            {
                IronSource.Agent.loadInterstitial();
            }
        }
        // Locks whose objects were destroyed are dropped here, which may show the banner again.
        ApplyBannerState();
    }

#region Banner

    public static bool IsWantShowShowBanner()
    {
        return wantShowBanner;
    }

    public static bool IsWaitingLoadingBanner()
    {
        return wantShowBanner && !bannerLoaded;
    }

    public static bool IsBannerAdReady()
    {
        return bannerLoaded;
    }

    public static bool IsBannerAdReady(BannerShowOptions options)
    {
        return bannerLoaded && (options == null || (options.Position == preBannerPosition && options.Size == preBannerSize));
    }

    /// <summary>
    /// Loads a banner with the options (the last ones when null). The same options already loaded
    /// are not loaded again. hide loads it without showing.
    /// </summary>
    public void LoadBanner(BannerShowOptions options, bool hide = false)
    {
        wantShowBanner = !hide;
        if (bannerLoaded && IsBannerAdReady(options))
        {
            ApplyBannerState();
            return;
        }
        if (options != null)
        {
            preBannerPosition = options.Position;
            preBannerSize = options.Size;
        }
        RequestBanner();
    }

    public void ShowBannerAd(BannerShowOptions options = null)
    {
        if (!bannerLoaded || !IsBannerAdReady(options))
        {
            LoadBanner(options, false);
            return;
        }
        wantShowBanner = true;
        ApplyBannerState();
    }

    public void HideBannerAd()
    {
        wantShowBanner = false;
        ApplyBannerState();
    }

    public void DestroyBannerAd()
    {
        wantShowBanner = false;
        bannerLoaded = false;
        bannerShowing = false;
        IronSource.Agent.destroyBanner();
    }

    public static void LockBanner(GameObject item)
    {
        if (item != null && !lockItems.Contains(item))
        {
            lockItems.Add(item);
        }
        ApplyBannerState();
    }

    public static void UnLockBanner(GameObject item)
    {
        lockItems.Remove(item);
        ApplyBannerState();
    }

    public static bool HasLockByItems()
    {
        lockItems.RemoveAll(item => item == null);
        return lockItems.Count > 0;
    }

    /// <summary>
    /// True when the banner is held hidden by this item alone.
    /// </summary>
    public static bool IsWaitingBySpecialItem(GameObject item)
    {
        return item != null && HasLockByItems() && lockItems.Count == 1 && lockItems[0] == item;
    }

    private static void RequestBanner()
    {
        if (bannerLoaded)
        {
            IronSource.Agent.destroyBanner();
        }
        bannerLoaded = false;
        bannerShowing = false;
        IronSource.Agent.loadBanner(ToBannerSize(preBannerSize), preBannerPosition);
    }

    /// <summary>
    /// Shows the network banner only while it is wanted, loaded and not locked; hides it otherwise.
    /// </summary>
    private static void ApplyBannerState()
    {
        bool show = wantShowBanner && bannerLoaded && !HasLockByItems();
        if (show != bannerShowing)
        {
            bannerShowing = show;
            if (show)
            {
                IronSource.Agent.displayBanner();
            }
            else
            {
                IronSource.Agent.hideBanner();
            }
        }
    }

    private static IronSourceBannerSize ToBannerSize(PromotBannerType size)
    {
        switch (size)
        {
            case PromotBannerType.LARGE: return IronSourceBannerSize.LARGE;
            case PromotBannerType.RECTANGLE: return IronSourceBannerSize.RECTANGLE;
            case PromotBannerType.SMART: return IronSourceBannerSize.SMART;
            default: return IronSourceBannerSize.BANNER;
        }
    }

    void OnBannerAdLoaded()
    {
        Debug.Log("Banner loaded : " + preBannerSize + " " + preBannerPosition + " --> Time : " + Time.time);
        bannerLoaded = true;
        // The SDK shows a banner as soon as it loads; this puts it back to what is wanted.
        bannerShowing = true;
        ApplyBannerState();
    }

    void OnBannerAdLoadFailed(IronSourceError error)
    {
        Debug.Log("Banner load failed : " + error.description + " --> Time : " + Time.time);
        bannerLoaded = false;
        bannerShowing = false;
    }

#endregion

#region Interstitial and reward

    public static bool IsInterstitialAdReady()
    {
        return IronSource.Agent.isInterstitialReady();
    }

    public static bool IsRewardAdReady()
    {
        return IronSource.Agent.isRewardedVideoAvailable();
    }

    public void ShowInterstitialAds()
    {
        if (IronSource.Agent.isInterstitialReady())
        {
            IronSource.Agent.showInterstitial();
        }
        else
        {
            Debug.Log("Interstitial not ready --> Time : " + Time.time);
            IronSource.Agent.loadInterstitial();
        }
    }

    /// <summary>
    /// Shows a rewarded video; callback runs once the reward is earned. With no video ready nothing
    /// is shown and the callback never runs.
    /// </summary>
    public void ShowRewardAd(Action callback)
    {
        if (!IronSource.Agent.isRewardedVideoAvailable())
        {
            Debug.Log("Rewarded video not available --> Time : " + Time.time);
            return;
        }
        rewardCallback = callback;
        IronSource.Agent.showRewardedVideo();
    }

    void OnInterstitialAdClosed()
    {
        IronSource.Agent.loadInterstitial();
    }

    void OnRewardedVideoAdRewarded(IronSourcePlacement placement)
    {
        Debug.Log("Reward earned : " + placement.rewardName + " x" + placement.rewardAmount + " --> Time : " + Time.time);
        Action callback = rewardCallback;
        rewardCallback = null;
        if (callback != null)
        {
            callback();
        }
    }

#endregion
}
