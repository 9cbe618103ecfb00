/*
 * Tests in-app purchase granting, rewarded video availability and the choice between a network
 * interstitial and a house promotion. Show resets IronSource availability, the promotion list, the
 * log, the counter and the random seed, then asks SDKManager for an interstitial and reports which
 * path ran. Purchase steps call OnPurchase, ClickBuy or OnRealMoneyBuy first and record the
 * purchase through Unibiller.RecordPurchaseForTest only afterwards, so the checks between the two
 * steps show that nothing is granted before payment. Restart checks which switches and flags
 * survive a new start.
 */
using PromotSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Ad = SDKManager.InterstitialAdsType;
using Promo = PromotSystem.PromotSystemManagers.PromotAdType;

public class PurchaseAndAdsTests : World
{
    /// <summary>
    /// shown counts show-succeeded events in the current Show call; seed is copied into Random.seed
    /// before each request so a random pick between promotions repeats, and it stays 0 until
    /// InterstitialFallbacks sets it to 1.
    /// </summary>
    int shown, seed;

    void Count() { shown++; }

    /// <summary>
    /// Read fresh from the user data on every access, so it reflects grants made by any component.
    /// </summary>
    static int Money { get { return Main.Sington().GetUserData().money; } }

    /// <summary>
    /// Builds a UI object named after the component type, optionally under parent, and returns that
    /// component.
    /// </summary>
    static T New<T>(Transform parent = null) where T : Component
    {
        return Ui(typeof(T).Name, parent, typeof(T)).GetComponent<T>();
    }

    string Show(Ad asked, bool networkReady, params Promo[] ready)
    {
        IronSource.AdsAvailable = networkReady;
        IronSource.Agent.loadInterstitial();
        // Removing the handler before adding it keeps exactly one subscription however many times
        // Show runs.
        IronSourceEvents.onInterstitialAdShowSucceededEvent -= Count;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += Count;
        PromotSystemManagers p = PromotSystemManagers.Instance();
        p.enablePromot = true;
        p.promots.Clear();
        // Only the listed types are offered as house promotions, each with a market link built
        // from its type name.
        foreach (Promo t in ready) p.promots.Add(new PromotSystemManagers.PromotAd { type = t, link = "market://details?id=" + t });
        EngineHost.Logs.Clear();
        shown = 0;
        Random.seed = seed;
        SDKManager.Instance().ShowInterstitialAds(asked);
        string promo = EngineHost.Logs.Find(l => l.StartsWith("Show promot "));
        // A network show wins over any promotion log. Otherwise the third space-separated word of
        // the first "Show promot " line is returned, for example "Show promot Interstitial" gives
        // "Interstitial"; with neither the result is "none".
        return shown > 0 ? "network" : promo == null ? "none" : promo.Split(' ')[2];
    }

    [Fact]
    public void PurchasesGrantOnlyWhenPaid()
    {
        // Preset before the first-purchase reward button starts; the button is then expected to be
        // active after one second.
        PlayerPrefs.SetInt("RatemePlayedLevelCount", 5);
        SDKManager sdk = SDKManager.Instance();
        FirstPurchaseRewardButton firstReward = Add<FirstPurchaseRewardButton>();
        PurchaseTargetItem item = Add<PurchaseTargetItem>();
        item.testInfoText = New<Text>();
        int rewards = 0;
        item.firstPurchaseReward.AddListener(() => rewards++);
        SpecialOfferButton offer = Add<SpecialOfferButton>();
        offer.key = "special_offer"; offer.AddCoin = 300;
        RealMoneyBuyButton coins = New<RealMoneyBuyButton>();
        coins.adStateAvailableText = New<Text>();
        // The buy callback adds 1000 coins, which only shows up once coins_small is recorded as
        // paid.
        coins.SetButtonInfo("$0.99", "coins_small", () => Main.Sington().GetUserData().money += 1000);
        EngineHost.Run(1);
        Assert.True(firstReward.gameObject.activeSelf);

        // An unknown product id leaves the info text empty and interstitials enabled.
        item.purchaseId = "no_such_item";
        item.OnPurchase();
        Assert.Equal("", item.testInfoText.text);
        Assert.True(sdk.isAdmobInterstitialOpen);
        item.purchaseId = "remove_ads";
        item.OnPurchase(); offer.ClickBuy(); coins.OnRealMoneyBuy();
        EngineHost.Run(1);
        Assert.Equal(0, rewards);
        // Money is unchanged at 500 after all three clicks; later 500 + 300 (special offer) + 1000
        // (coins) gives the 1800 checked below.
        Assert.Equal(500, Money);
        Assert.True(sdk.isAdmobInterstitialOpen);
        Assert.Equal("", item.testInfoText.text);

        // Recording remove_ads fires the first-purchase reward once, fills the info text, turns
        // off interstitials and hides the reward button.
        item.OnPurchase(); Unibiller.RecordPurchaseForTest("remove_ads");
        Assert.Equal(1, rewards);
        Assert.NotEqual("", item.testInfoText.text);
        Assert.False(sdk.isAdmobInterstitialOpen);
        Assert.False(firstReward.gameObject.activeSelf);
        offer.ClickBuy(); Unibiller.RecordPurchaseForTest("special_offer");
        coins.OnRealMoneyBuy(); Unibiller.RecordPurchaseForTest("coins_small");
        Assert.Equal(1800, Money);
        // Paying for the other two products grants their coins but does not fire the
        // first-purchase reward again.
        Assert.Equal(1, rewards);

        item.testInfoText.text = "";
        item.OnPurchase();
        Assert.Equal("", item.testInfoText.text);
        // A second OnPurchase on an owned item shows nothing until RestoreTransactions sets
        // CanRestorePurchaseItem to 1.
        sdk.RestoreTransactions();
        Assert.Equal(1, PlayerPrefs.GetInt("CanRestorePurchaseItem"));
        item.OnPurchase();
        Assert.NotEqual("", item.testInfoText.text);
        // After restart the restore flag is still set, and even after interstitials are switched
        // back on a house ad yields "none".
        Restart();
        Assert.True(SDKManager.Instance().canRestoreFlag);
        SDKManager.Instance().OpenAdMobeInterstitialAllTheTime();
        Assert.Equal("none", Show(Ad.InterstitialHouseAd, true, Promo.Interstitial));
    }

    [Fact]
    public void RewardedVideoGrantsOrAsksForConnection()
    {
        RewardWatchAdButton watch = null; WatchAdButtonWithTwoStates two = null; SkipLevelButton skip = null;
        // The Level scene builder reassigns the locals each time the scene loads, which the reload
        // check at the end relies on.
        EngineHost.AddScene("Loading", () => Add<Loading>());
        EngineHost.AddScene("Level", () =>
        {
            Ui("FWindow");
            watch = New<RewardWatchAdButton>();
            watch.adStateAvailableText = New<Text>(watch.transform);
            watch.adStateNoAvailableText = New<Text>(watch.transform);
            two = Add<WatchAdButtonWithTwoStates>();
            two.availableObject = new GameObject("On"); two.noAvailableObject = new GameObject("Off");
            skip = Add<SkipLevelButton>();
        });
        EngineHost.LoadScene("Level");
        // One frame lets the buttons read ad availability.
        EngineHost.Frame();
        int rewards = 0, missed = 0;
        two.OnReward.AddListener(() => rewards++);
        two.onNoAvailable.AddListener(() => missed++);
        Assert.True(watch.adStateAvailableText.gameObject.activeSelf);
        Assert.False(watch.adStateNoAvailableText.gameObject.activeSelf);
        Assert.True(two.availableObject.activeSelf);
        Assert.False(two.noAvailableObject.activeSelf);
        // The skip button is shown at full scale while ads are available and shrunk to zero when
        // they are not.
        Assert.Equal(Vector3.one, skip.transform.localScale);
        two.OnClickWatchVideo();
        Assert.Equal(1, rewards);

        IronSource.AdsAvailable = false;
        EngineHost.Frame();
        Assert.True(watch.adStateNoAvailableText.gameObject.activeSelf);
        Assert.True(two.noAvailableObject.activeSelf);
        Assert.Equal(Vector3.zero, skip.transform.localScale);
        // With no ads, none of the three clicks grants anything: the two-state button raises
        // onNoAvailable once, a connection message opens under FWindow, and the level stays 1.
        two.OnClickWatchVideo(); watch.OnClickWatchVideo(); skip.OnClick();
        Assert.Equal(1, rewards);
        Assert.Equal(1, missed);
        Assert.Equal("Please check your internet connection", GameObject.Find("FWindow").GetComponentInChildren<InfoWindowsCtrl>().info.text);
        Assert.Equal(1, Main.Sington().GetUserData().nowlevel);

        IronSource.AdsAvailable = true;
        // Kept to check that the scene reload below destroys this instance.
        SkipLevelButton first = skip;
        // With ads available, skipping unlocks level 2 and makes it current; after one second the
        // Level scene is loaded again and the old button is gone.
        skip.OnClick();
        Assert.True(Main.Sington().GetNowLevelData(2).isunlcok);
        Assert.Equal(2, Main.Sington().GetUserData().nowlevel);
        EngineHost.Run(1);
        Assert.Equal("Level", Application.loadedLevelName);
        Assert.True(first == null && skip != null);
    }

    [Fact]
    public void InterstitialSwitchPersists()
    {
        // With the interstitial switch on, a network ad is shown for InterstitialAd and the ready
        // promotion for a house ad.
        Assert.Equal("network", Show(Ad.InterstitialAd, true, Promo.Interstitial));
        Assert.Equal("Interstitial", Show(Ad.InterstitialHouseAd, true, Promo.Interstitial));
        // Closing interstitials survives Restart and suppresses both network and house ads.
        SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
        Restart();
        Assert.Equal("none", Show(Ad.InterstitialAd, true, Promo.Interstitial));
        Assert.Equal("none", Show(Ad.InterstitialHouseAd, true, Promo.Interstitial));
        SDKManager.Instance().OpenAdMobeInterstitialAllTheTime();
        Assert.Equal("network", Show(Ad.InterstitialAd, true, Promo.Interstitial));
        // Closing house ads also survives Restart; a full-screen house request with the network
        // down then yields nothing either.
        SDKManager.Instance().CloseHouseAdAllTheTime();
        Restart();
        Assert.Equal("none", Show(Ad.InterstitialHouseAd, true, Promo.Interstitial));
        Assert.Equal("none", Show(Ad.FullScreenInterstitialHouseAd, false, Promo.FullScreenInterstitial));
    }

    [Fact]
    public void InterstitialFallbacks()
    {
        // With the network down an Interstitial promotion is used and the Banner one is ignored.
        Assert.Equal("Interstitial", Show(Ad.InterstitialAd, false, Promo.Interstitial, Promo.Banner));
        // A FullScreenInterstitial promotion stands in when no Interstitial promotion is ready.
        Assert.Equal("FullScreenInterstitial", Show(Ad.InterstitialAd, false, Promo.FullScreenInterstitial));
        Assert.Equal("FullScreenInterstitial", Show(Ad.InterstitialHouseAd, true, Promo.FullScreenInterstitial));
        // A house request with only a Banner promotion falls back to the network.
        Assert.Equal("network", Show(Ad.InterstitialHouseAd, true, Promo.Banner));
        Assert.Equal("Interstitial", Show(Ad.FullScreenInterstitialHouseAd, true, Promo.Interstitial));
        Assert.Equal("network", Show(Ad.FullScreenInterstitialHouseAd, true));
        // With no network and no usable promotion the result is "none".
        Assert.Equal("none", Show(Ad.InterstitialAd, false));
        Assert.Equal("none", Show(Ad.FullScreenInterstitialHouseAd, false, Promo.Banner));
        // With seed 1 and both promotion types ready, the seeded draw picks the other kind than
        // the one asked for in each request; the outcome depends on the seed Show sets before each
        // call.
        seed = 1;
        Assert.Equal("FullScreenInterstitial", Show(Ad.InterstitialHouseAd, false, Promo.Interstitial, Promo.FullScreenInterstitial));
        Assert.Equal("Interstitial", Show(Ad.FullScreenInterstitialHouseAd, false, Promo.Interstitial, Promo.FullScreenInterstitial));
    }
}
