// Stand-in for the IronSource ads SDK (ad service): plain, no network. Ads load at once and show at once,
// raising their events synchronously. IronSource.AdsAvailable = false (or the environment variable
// IRONSOURCE_STANDIN_NO_ADS=1 at start) makes no ad available: loads fail and nothing is ready.
using System;

public enum IronSourceBannerPosition
{
	TOP = 1,
	BOTTOM = 2
}

/// <summary>
/// These sizes carry no width, height or description here, unlike the SDK's, where BANNER is
/// 320x50, LARGE 320x90 and RECTANGLE 300x250.
/// </summary>
public class IronSourceBannerSize
{
	public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize();
	public static readonly IronSourceBannerSize LARGE = new IronSourceBannerSize();
	public static readonly IronSourceBannerSize RECTANGLE = new IronSourceBannerSize();
	public static readonly IronSourceBannerSize SMART = new IronSourceBannerSize();
}

public class IronSourceError
{
	/// <summary>
	/// Only a description is kept here, while the SDK's error also carries a numeric code, read
	/// with getCode.
	/// </summary>
	public string description;

	public IronSourceError(string description)
	{
		this.description = description;
	}
}

public class IronSourcePlacement
{
	public string rewardName;
	public int rewardAmount;
}

public static class IronSourceEvents
{
	public static event Action onBannerAdLoadedEvent;
	public static event Action<IronSourceError> onBannerAdLoadFailedEvent;
	public static event Action onInterstitialAdShowSucceededEvent;
	public static event Action onInterstitialAdClosedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;

	internal static void Raise(Action e) { if (e != null) e(); }

	internal static void BannerLoaded() { Raise(onBannerAdLoadedEvent); }
	internal static void BannerLoadFailed(IronSourceError error) { if (onBannerAdLoadFailedEvent != null) onBannerAdLoadFailedEvent(error); }
	internal static void InterstitialShown() { Raise(onInterstitialAdShowSucceededEvent); }
	internal static void InterstitialClosed() { Raise(onInterstitialAdClosedEvent); }
	internal static void RewardedVideoRewarded(IronSourcePlacement placement) { if (onRewardedVideoAdRewardedEvent != null) onRewardedVideoAdRewardedEvent(placement); }
}

public class IronSource
{
	public static bool AdsAvailable = Environment.GetEnvironmentVariable("IRONSOURCE_STANDIN_NO_ADS") != "1";

	static readonly IronSource agent = new IronSource();

	public static IronSource Agent { get { return agent; } }

	public static string pluginVersion()
	{
		// A fixed text is returned here in place of the plug-in's version number.
		return "stand-in 1.0";
	}

	bool initialized;
	bool bannerLoaded;
	bool interstitialLoaded;

	// What the stand-in shows, for logs and tests.
	public bool BannerShowing { get; private set; }
	public IronSourceBannerSize BannerSize { get; private set; }
	public IronSourceBannerPosition BannerPosition { get; private set; }

	public void init(string appKey)
	{
		initialized = true;
		UnityEngine.Debug.Log("IronSource stand-in init: " + appKey + " --> ads available: " + AdsAvailable);
	}

	public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
	{
		BannerSize = size;
		BannerPosition = position;
		if (!initialized || !AdsAvailable)
		{
			bannerLoaded = false;
			BannerShowing = false;
			IronSourceEvents.BannerLoadFailed(new IronSourceError("No ads to show"));
			return;
		}
		// As the SDK does, a loaded banner is shown at once.
		bannerLoaded = true;
		BannerShowing = true;
		IronSourceEvents.BannerLoaded();
	}

	public void displayBanner()
	{
		BannerShowing = bannerLoaded;
	}

	public void hideBanner()
	{
		BannerShowing = false;
	}

	public void destroyBanner()
	{
		bannerLoaded = false;
		BannerShowing = false;
	}

	public void loadInterstitial()
	{
		interstitialLoaded = initialized && AdsAvailable;
	}

	public bool isInterstitialReady()
	{
		return interstitialLoaded && AdsAvailable;
	}

	public void showInterstitial()
	{
		if (!isInterstitialReady())
		{
			UnityEngine.Debug.Log("IronSource stand-in: no interstitial ready");
			return;
		}
		// A shown interstitial is used up until the next load.
		interstitialLoaded = false;
		UnityEngine.Debug.Log("IronSource stand-in: interstitial shown");
		IronSourceEvents.InterstitialShown();
		IronSourceEvents.InterstitialClosed();
	}

	public bool isRewardedVideoAvailable()
	{
		return initialized && AdsAvailable;
	}

	public void showRewardedVideo()
	{
		if (!isRewardedVideoAvailable())
		{
			UnityEngine.Debug.Log("IronSource stand-in: no rewarded video available");
			return;
		}
		UnityEngine.Debug.Log("IronSource stand-in: rewarded video watched");
		// The reward name and amount are fixed here, while the SDK takes them from the placement
		// set up for the app.
		IronSourceEvents.RewardedVideoRewarded(new IronSourcePlacement { rewardName = "Virtual Item", rewardAmount = 1 });
	}
}
