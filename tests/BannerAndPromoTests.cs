using System.Linq;
using System.Reflection;
using PromotSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BannerAndPromoTests : World
{
    /// <summary>
    /// Every network-banner assertion reads this one shared agent: BannerShowing, BannerSize and
    /// BannerPosition.
    /// </summary>
    static IronSource Ad { get { return IronSource.Agent; } }

    /// <summary>
    /// The size, position and promo option are assigned in the same EngineHost.Batch as the Add
    /// call, and the local b carries the component out of the lambda; opt defaults to NONE.
    /// </summary>
    static SDKBannerAdComponent Banner(PromotBannerType size, IronSourceBannerPosition pos, SDKBannerAdComponent.PromotBannerOption opt = SDKBannerAdComponent.PromotBannerOption.NONE)
    {
        SDKBannerAdComponent b = null;
        EngineHost.Batch(() =>
        {
            b = Add<SDKBannerAdComponent>("Banner");
            b.ShowOption.Size = size;
            b.ShowOption.Position = pos;
            b.promotBannerOption = opt;
        });
        return b;
    }

    /// <summary>
    /// Every toggler locks the banner, and autoUnlock decides whether it also releases its lock;
    /// the lock test uses one toggler of each kind, A set to true and C set to false.
    /// </summary>
    static BannerToggler Toggler(string name, bool autoUnlock)
    {
        BannerToggler t = null;
        EngineHost.Batch(() => { t = Add<BannerToggler>(name); t.autoLockBanner = true; t.autoUnLockBanner = autoUnlock; });
        return t;
    }

    [Fact]
    public void BannerShowsAtChosenSizeAndPositionAndHidesWhenClosed()
    {
        var b = Banner(PromotBannerType.LARGE, IronSourceBannerPosition.TOP);
        Assert.True(Ad.BannerShowing);
        Assert.Same(IronSourceBannerSize.LARGE, Ad.BannerSize);
        Assert.Equal(IronSourceBannerPosition.TOP, Ad.BannerPosition);
        // Showing follows the banner object's active state: deactivating hides the network banner,
        // and reactivating shows it again.
        b.gameObject.SetActive(false);
        Assert.False(Ad.BannerShowing);
        b.gameObject.SetActive(true);
        Assert.True(Ad.BannerShowing);
    }

    [Fact]
    public void LocksHideBannerUntilEveryLockIsGone()
    {
        Banner(PromotBannerType.BANNER, IronSourceBannerPosition.BOTTOM);
        var a = Toggler("A", true);
        var c = Toggler("C", false);
        // Both togglers hold a lock, so the banner requested just before stays hidden.
        Assert.False(Ad.BannerShowing);
        // Disabling A does not free the slot, because C, which does not auto-unlock, still holds
        // its lock.
        a.gameObject.SetActive(false);
        Assert.False(Ad.BannerShowing);
        Assert.True(IronSourceAdsManagers.HasLockByItems());
        // C is destroyed and two frames are stepped; after that no lock is left, and the banner
        // that has been waiting since the start shows.
        Object.Destroy(c.gameObject);
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.False(IronSourceAdsManagers.HasLockByItems());
        Assert.True(Ad.BannerShowing);
    }

    [Fact]
    public void ReadyPromoBannerTakesSlotForSpecialItemOnly()
    {
        var promo = PromotSystemManagers.Instance();
        promo.enablePromot = true;
        promo.promots.Add(new PromotSystemManagers.PromotAd { type = PromotSystemManagers.PromotAdType.Banner, gameName = "G2", link = "market://details?id=g2" });
        var other = Toggler("Other", true);
        var special = Banner(PromotBannerType.BANNER, IronSourceBannerPosition.TOP, SDKBannerAdComponent.PromotBannerOption.PROMOT_FIRST);
        EngineHost.Frame();
        // Other locks the banner from the start, so neither the network banner nor the promo
        // banner is on screen.
        Assert.False(Ad.BannerShowing || PromotSystemManagers.IsInShowingBanner());
        // With Other disabled, the PROMOT_FIRST banner puts the ready promo at its TOP position in
        // place of the network banner, and its object is reported as waiting for a special item.
        other.gameObject.SetActive(false);
        EngineHost.Frame();
        Assert.False(Ad.BannerShowing);
        Assert.True(PromotSystemManagers.IsInShowingBanner());
        Assert.Equal(PromotBannerPosition.TOP, PromotSystemManagers.preBannerShowOptions.Position);
        Assert.True(IronSourceAdsManagers.IsWaitingBySpecialItem(special.gameObject));
        // With the promo list emptied, one frame later the promo banner is gone and the network
        // banner takes the slot back.
        promo.promots.Clear();
        EngineHost.Frame();
        Assert.False(PromotSystemManagers.IsInShowingBanner());
        Assert.True(Ad.BannerShowing);
    }

    [Fact]
    public void PromoBannerFillsSlotWhileNetworkBannerLoads()
    {
        // Network ads are unavailable, so the promo, which has no gameName, fills the banner slot
        // on the first frame.
        IronSource.AdsAvailable = false;
        var promo = PromotSystemManagers.Instance();
        promo.enablePromot = true;
        promo.promots.Add(new PromotSystemManagers.PromotAd { type = PromotSystemManagers.PromotAdType.Banner, link = "market://details?id=g2" });
        Banner(PromotBannerType.BANNER, IronSourceBannerPosition.BOTTOM);
        EngineHost.Frame();
        Assert.True(PromotSystemManagers.IsInShowingBanner());
        // After 10.1 seconds of engine time with ads available again, the network banner has
        // replaced the promo.
        IronSource.AdsAvailable = true;
        EngineHost.Run(10.1f);
        Assert.True(Ad.BannerShowing);
        Assert.False(PromotSystemManagers.IsInShowingBanner());
    }

    /// <summary>
    /// Sets the non-public elementText field by reflection to a Text on a child object; the
    /// dropdown test uses these elements as its selected-value display and its item template.
    /// </summary>
    static DropDownItemElement Element(string name, Transform parent)
    {
        var e = Ui(name, parent, typeof(DropDownItemElement)).GetComponent<DropDownItemElement>();
        typeof(DropDownItemElement).GetField("elementText", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(e, Ui("Text", e.transform, typeof(Text)).GetComponent<Text>());
        return e;
    }

    [Fact]
    public void BannerTestDropdownSetsSizeAndKeepsItForNonEnumValue()
    {
        var b = Banner(PromotBannerType.BANNER, IronSourceBannerPosition.BOTTOM);
        var d = Ui("Size", null, typeof(DropDownItem)).GetComponent<DropDownItem>();
        d.selectValue = Element("Select", d.transform);
        d.itemPrefab = Element("Item", d.transform);
        d.itemButtonRoot = (RectTransform)Ui("Items", d.transform).transform;
        d.menuBgMask = (RectTransform)Ui("Mask", d.transform).transform;
        d.foldArrowFlag = (RectTransform)Ui("Arrow", d.transform).transform;
        // SDKBannarTest is wired to the size dropdown only; the position and promo-option lists
        // are empty arrays.
        var test = Add<SDKBannarTest>();
        test.admobBannerLoader = b;
        test.bannerSizeTypeItemList = new[] { d };
        test.positionTypeItemList = test.bannerPromotOptionTypeItemList = new DropDownItem[0];
        EngineHost.Frame();
        // After one frame the dropdown shows the name of the banner's current size.
        Assert.Equal("BANNER", d.Value);
        // Toggling the LARGE item changes both the component's ShowOption and the size the agent
        // shows.
        d.OnElementToggle(d.itemButtons.First(e => e.text == "LARGE"));
        Assert.Equal(PromotBannerType.LARGE, b.ShowOption.Size);
        Assert.Same(IronSourceBannerSize.LARGE, Ad.BannerSize);
        // HUGE is not a PromotBannerType name, so selecting it leaves the size at LARGE, and the
        // banner keeps showing.
        d.itemList.Add("HUGE");
        d.Value = "HUGE";
        Assert.Equal(PromotBannerType.LARGE, b.ShowOption.Size);
        Assert.True(Ad.BannerShowing);
    }

    [Fact]
    public void HouseAdPanelShowsPromoGameOrOpensMoreGames()
    {
        var promo = PromotSystemManagers.Instance();
        promo.enablePromot = true;
        promo.promots.Add(new PromotSystemManagers.PromotAd { type = PromotSystemManagers.PromotAdType.Interstitial, link = "market://details?id=g2" });
        var panel = Add<InterstitalHouseAdPanel>("HouseAd");
        panel.itemRoot = Ui("Root");
        panel.newGamePanelImage = Ui("Image", panel.itemRoot.transform, typeof(Image)).GetComponent<Image>();
        panel.newGameReadyItems.Add(Ui("Ready"));
        panel.newGameNoReadyItems.Add(Ui("NoReady"));
        bool closed = false;
        // With a ready interstitial promo, Show opens the panel with the ready items; the callback
        // runs only when CloseNewGamesPanel is called.
        InterstitalHouseAdPanel.Show("Menu", () => closed = true);
        EngineHost.Frame();
        Assert.True(panel.itemRoot.activeSelf && panel.newGameReadyItems[0].activeSelf);
        Assert.False(panel.newGameNoReadyItems[0].activeSelf);
        // Clicking the new game opens the link of the promo.
        panel.OnClickNewGame();
        Assert.Equal("market://details?id=g2", Application.lastOpenedURL);
        panel.CloseNewGamesPanel();
        Assert.True(closed);
        Assert.False(panel.itemRoot.activeSelf);

        // With promos disabled, Show leaves the panel closed and opens the publisher page instead.
        promo.enablePromot = false;
        InterstitalHouseAdPanel.Show("Menu");
        Assert.False(panel.itemRoot.activeSelf);
        Assert.Equal("market://developer?id=Publisher", Application.lastOpenedURL);
        // With promos on and a moreGamesView set, OpenMoreGames(false) shows that view, as
        // InShowingPromotMoregames reports.
        promo.enablePromot = true;
        promo.moreGamesView = Ui("MoreGames");
        promo.moreGamesView.SetActive(false);
        SDKManager.Instance().OpenMoreGames(false);
        Assert.True(promo.InShowingPromotMoregames);
    }

    /// <summary>
    /// Escape is released and then pressed before the frame, so each call is a fresh key-down even
    /// right after a previous call.
    /// </summary>
    static void Escape()
    {
        Input.SetKey(KeyCode.Escape, false);
        Input.SetKey(KeyCode.Escape, true);
        EngineHost.Frame();
    }

    [Fact]
    public void EscapeShowsInterstitialAndOneExitDialogButNotWhileLoading()
    {
        // Each scene gets a CheckExitGame whose prefab is an ExitGame named Template, created in
        // that same scene.
        foreach (string scene in new[] { "Menu", "Loading" })
            EngineHost.AddScene(scene, () => Add<CheckExitGame>().exitGamePrefab = Add<ExitGame>("Template").gameObject);
        EngineHost.LoadScene("Menu");
        // Two presses leave two ExitGame objects, the template and one dialog, so the second press
        // opens no second dialog, and exactly one interstitial is logged.
        Escape();
        Escape();
        Assert.Equal(2, Object.FindObjectsOfType<ExitGame>().Length);
        Assert.Single(EngineHost.Logs, l => l.Contains("interstitial shown"));
        // Find by the name ExitGame returns the opened dialog, not the template.
        var dialog = GameObject.Find("ExitGame").GetComponent<ExitGame>();
        // No closes the dialog, and the next press builds a new one.
        dialog.No();
        EngineHost.Frame();
        Escape();
        var again = GameObject.Find("ExitGame").GetComponent<ExitGame>();
        Assert.NotSame(dialog, again);
        // Yes requests quit, and ShowMoreGame opens the publisher page.
        again.Yes();
        Assert.True(Application.quitRequested);
        again.ShowMoreGame();
        Assert.Equal("market://developer?id=Publisher", Application.lastOpenedURL);
        // Once a moreGamesView exists, Escape opens no dialog, and only the template ExitGame
        // remains.
        PromotSystemManagers.Instance().moreGamesView = Ui("MoreGames");
        EngineHost.Frame();
        Escape();
        Assert.Single(Object.FindObjectsOfType<ExitGame>());

        // In the Loading scene, Escape opens no dialog, and the one ExitGame found is that scene's
        // template.
        EngineHost.LoadScene("Loading");
        Escape();
        Assert.Single(Object.FindObjectsOfType<ExitGame>());
    }
}
