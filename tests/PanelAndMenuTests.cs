/*
 * Tests the widget stack, tab composites, the drop-down picker, scene loading, the splash, level
 * paging and the garage shop through the World helpers. It asserts visibility, stack order and the
 * loaded scene after simulated time. Manager, Panel and Drop build the minimal object trees these
 * components read. Set writes private fields through reflection. Scene tests register builders
 * with AddScene and read Application.loadedLevelName to see where a button or loader sent control.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using milaTor.Widget;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static milaTor.Widget.WidgetName;
using static UnityEngine.EngineHost;

public class PanelAndMenuTests : World
{
    /// <summary>
    /// Builds a WidgetManager inside Batch with one plain Widget per id, then lets more add extra
    /// widgets or prefabs before returning it.
    /// </summary>
    static WidgetManager Manager(System.Action<WidgetManager> more, params WidgetName[] ids)
    {
        WidgetManager m = null;
        Batch(() =>
        {
            m = Add<WidgetManager>();
            foreach (WidgetName id in ids) m.widgets.Add(Panel<Widget>(id, m.transform));
            if (more != null) more(m);
        });
        return m;
    }

    /// <summary>
    /// Creates an object named after the id that carries component T and sets its Id, so the
    /// manager can look it up by WidgetName.
    /// </summary>
    static T Panel<T>(WidgetName id, Transform parent) where T : Widget
    {
        var w = Ui(id.ToString(), parent, typeof(T)).GetComponent<T>();
        w.Id = id;
        return w;
    }

    static bool On(Component c)
    {
        return c.gameObject.activeSelf;
    }

    /// <summary>
    /// Runs 1.1 seconds after the click so tweens and delayed scene changes it started finish
    /// before the asserts.
    /// </summary>
    static void Click(Component c)
    {
        c.GetComponent<Button>().onClick.Invoke();
        Run(1.1f);
    }

    [Fact]
    public void ButtonsToggleParkRestoreAndGoBack()
    {
        AddScene("Menu", () => { });
        AddScene("Cover", () => { });
        LoadScene("Menu");
        var m = Manager(w =>
        {
            // The Garage prefab has a child WidgetButton, which is later expected to still be
            // present when GaragePanel is pushed.
            w.widgetPrefabs.Add(Panel<Widget>(GaragePanel, null));
            Ui("Open", w.widgetPrefabs[0].transform, typeof(Button), typeof(WidgetButton));
        }, DailyBonusPanel, ShopPanel);
        Widget daily = m.widgets[0];
        var open = Ui("Open", null, typeof(Button), typeof(WidgetButton)).GetComponent<WidgetButton>();
        open.Reset();
        var park = Ui("Park", null, typeof(Button), typeof(WidgetPopAndCacheButton)).GetComponent<WidgetPopAndCacheButton>();
        park.Reset();
        var back = Ui("Back", null, typeof(Button), typeof(MainBackButton)).GetComponent<MainBackButton>();
        back.backButton = back.GetComponent<Button>();
        back.checkifNeedItem = true;
        Frame();

        // The first click puts DailyBonusPanel visible on top; the second click hides it again.
        Click(open);
        Assert.True(m.CheckTopWidget(DailyBonusPanel) && On(daily));
        Click(open);
        Assert.False(On(daily));

        m.Push(DailyBonusPanel);
        m.Push(ShopPanel);
        // Parking with two panels pushed empties the stack and caches two widgets. The first back
        // click restores both, with Shop on top. The next two clicks pop them until the stack is
        // empty.
        Click(park);
        Assert.Equal(0, m.nowStackSize);
        Assert.Equal(2, WidgetPopAndCacheButton.cacheWidgetCount);
        Click(back);
        Assert.Equal(ShopPanel, m.GetWidget(0).Id);
        Assert.Equal(DailyBonusPanel, m.GetWidget(1).Id);
        Click(back);
        Click(back);
        Assert.Equal(0, m.nowStackSize);
        Assert.NotNull(m.Push(GaragePanel).GetComponentInChildren<WidgetButton>());
        m.Pop();

        // With the stack empty, an empty backSceneName shrinks the button to zero scale and stays
        // in Menu. Setting it to Cover loads that scene.
        back.backSceneName = "";
        Click(back);
        Assert.Equal(Vector3.zero, back.transform.localScale);
        Assert.Equal("Menu", Application.loadedLevelName);
        back.backSceneName = "Cover";
        Click(back);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void TabsSwitchConflictsFollowTopTipClosesItself()
    {
        CompositieWidget comp = null;
        var m = Manager(w =>
        {
            // The composite gets one tab per id. Each tab button gets a RedPoint image and a
            // SelectedImage child before Reset, and selectedObj is checked to mark the active tab.
            comp = Panel<CompositieWidget>(SettingPanel, w.transform);
            comp.currentElement = new CompositieWidget.TabWidgetElement();
            foreach (var id in new[] { ShopPanel, GaragePanel })
            {
                var tab = Ui("Tab", null, typeof(ThreeStateButton)).GetComponent<ThreeStateButton>();
                Ui("RedPoint", tab.transform, typeof(Image));
                Ui("SelectedImage", tab.transform);
                tab.Reset();
                comp.tabWidgets.Add(new CompositieWidget.TabWidgetElement { tabButton = tab, tabWidget = Panel<Widget>(None, comp.transform), id = id });
            }
            var tip = Panel<ItemsTipW>(ItemsTipPanel, w.transform);
            tip.anims = new ACT.GetRewardAnim[0];
            tip.particl = new GameObject[0];
            w.widgets.Add(comp);
            w.widgets.Add(tip);
        });
        // The conflict detector is expected to hide badge while SettingPanel is on top and show it
        // while another panel covers it.
        var detect = Add<WidgetConflictDetect>();
        GameObject badge = Ui("Badge");
        detect.setActiveItems.Add(badge);
        detect.conflictWidgets.Add(SettingPanel);
        var shop = comp.tabWidgets[0];
        var garage = comp.tabWidgets[1];

        // Pushing a tab id with compositieId set returns that tab's widget. Switching to Garage
        // still leaves a single stack entry and moves the selection to the Garage tab.
        Assert.Same(shop.tabWidget, new WidgetPushData(ShopPanel) { compositieId = SettingPanel }.Push());
        Run(0.5f);
        Assert.True(On(shop.tabWidget) && shop.tabButton.selectedObj.activeSelf);
        Assert.False(badge.activeSelf);
        new WidgetPushData(GaragePanel) { compositieId = SettingPanel }.Push();
        Run(0.5f);
        Assert.Equal(1, m.nowStackSize);
        Assert.True(On(garage.tabWidget) && garage.tabButton.selectedObj.activeSelf);
        Assert.False(On(shop.tabWidget) || shop.tabButton.selectedObj.activeSelf);

        bool closed = false;
        // The items tip closes itself within the seven seconds run here and invokes the callback,
        // leaving SettingPanel on top again.
        ItemsTipW.ShowItemsTipW(ItemsTipPanel, () => closed = true);
        Run(1);
        Assert.True(badge.activeSelf && On(comp));
        Run(6);
        Assert.True(closed && m.CheckTopWidget(SettingPanel) && !badge.activeSelf);
    }

    [Fact]
    public void StackKeepsOrderAndDropsDestroyedPanels()
    {
        var m = Manager(null, DailyBonusPanel, ShopPanel, SettingPanel);
        Widget daily = m.widgets[0], shop = m.widgets[1], setting = m.widgets[2];
        // Reads the top four stack slots, top first; empty slots come back null.
        System.Func<Widget[]> order = () => new[] { m.GetWidget(0), m.GetWidget(1), m.GetWidget(2), m.GetWidget(3) };
        m.Push(DailyBonusPanel);
        m.Push(ShopPanel);
        // lastActive keeps Shop visible under Setting but not interactable, while Daily, two
        // levels down, is hidden.
        m.Push(SettingPanel, lastActive: true);
        Run(0.5f);
        Assert.Equal(new[] { setting, shop, daily, null }, order());
        Assert.True(On(shop) && !shop.CanvasGroup.interactable);
        Assert.False(On(daily));

        // Pushing an id already in the stack moves that widget to the top instead of adding a
        // second entry. Pop with an id removes that widget from wherever it sits.
        Assert.Same(daily, m.Push(DailyBonusPanel));
        Assert.Equal(new[] { daily, setting, shop, null }, order());
        Assert.Same(setting, m.Pop(SettingPanel));
        Assert.Same(daily, m.Pop());
        Run(0.5f);
        Assert.True(m.CheckTopWidget(ShopPanel) && On(shop) && shop.CanvasGroup.interactable);

        // No HouseAdPanel widget is registered here, so Push returns null.
        Assert.Null(m.Push(HouseAdPanel));

        // A destroyed panel still counts in nowStackSize until ClearNullItems removes it. After
        // that, Pop on the empty stack returns null.
        Object.Destroy(shop.gameObject);
        Frame();
        Assert.Equal(1, m.nowStackSize);
        m.ClearNullItems();
        Assert.Equal(0, m.nowStackSize);
        Assert.Null(m.Pop());
    }

    /// <summary>
    /// Sets a private instance field by name. A wrong name throws, because GetField then returns
    /// null.
    /// </summary>
    static void Set(object o, string field, object value)
    {
        o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);
    }

    static DropDownItemElement Element(string name, Transform parent)
    {
        var e = Ui(name, parent, typeof(DropDownItemElement)).GetComponent<DropDownItemElement>();
        Set(e, "elementText", Ui("Text", e.transform, typeof(Text)).GetComponent<Text>());
        return e;
    }

    /// <summary>
    /// Builds a drop-down under its own Canvas with these parts: a selected element, a mask, an
    /// arrow, a menu root set through the private _menuRoot field, and an item prefab under
    /// itemButtonRoot.
    /// </summary>
    static DropDownItem Drop(params string[] items)
    {
        var d = Ui("Drop", Ui("Canvas", null, typeof(Canvas)).transform, typeof(DropDownItem)).GetComponent<DropDownItem>();
        d.itemList.AddRange(items);
        d.selectValue = Element("Selected", d.transform);
        d.menuBgMask = (RectTransform)Ui("Mask", d.transform).transform;
        d.foldArrowFlag = (RectTransform)Ui("Arrow", d.transform).transform;
        Transform menu = Ui("Menu", d.transform).transform;
        Set(d, "_menuRoot", menu);
        d.itemButtonRoot = (RectTransform)Ui("Items", menu).transform;
        d.itemPrefab = Element("Item", d.itemButtonRoot);
        return d;
    }

    [Fact]
    public void ScenePickerListsFoldsAndLoadsWithProgress()
    {
        DropDownItem d = null;
        SceneLoading s = null;
        AddScene("Menu", () =>
        {
            d = Drop();
            s = Add<SceneLoading>();
            s.sceneListPrefa = Add<SceneLoadingList>();
            s.sceneListPrefa.sceneList.AddRange(new[] { "Menu", "Garage", "Level" });
            s.changeButton.Add(d);
            s.loadingProcessInfoRoot = Ui("Progress").transform;
            s.loadingPercentText = Add<Text>();
        });
        AddScene("Garage", () => { });
        LoadScene("Menu");
        Run(0.6f);
        int changes = 0;
        d.ValueChangeEvent.AddListener(x => changes++);
        // The three scene names from the prefab list become the items. After 0.6 s the item root
        // is folded to a y scale of 0, and ToggleFold opens it to full scale.
        Assert.Equal(new[] { "Menu", "Garage", "Level" }, d.itemButtons.Select(b => b.text));
        Assert.Equal(new Vector3(1, 0, 1), d.itemButtonRoot.localScale);
        Assert.False(On(s.loadingProcessInfoRoot));

        d.ToggleFold();
        Run(0.6f);
        Assert.Equal(Vector3.one, d.itemButtonRoot.localScale);
        Assert.True(On(d.menuBgMask));
        // Picking Garage fires one change and shows the progress root at 90.00% while Menu is
        // still loaded. The switch to Garage completes within the next 0.6 s.
        d.OnElementToggle(d.itemButtons[1]);
        Run(0.5f);
        Assert.Equal(1, changes);
        Assert.True(On(s.loadingProcessInfoRoot));
        Assert.Equal("90.00%", s.loadingPercentText.text);
        Assert.Equal("Menu", Application.loadedLevelName);
        Run(0.6f);
        Assert.Equal("Garage", Application.loadedLevelName);
    }

    [Fact]
    public void DropDownTakesListedValuesOnly()
    {
        var d = Drop("Up", "Down");
        var got = new List<string>();
        d.ValueChangeEvent.AddListener(x => got.Add(x.Value));
        // Init with no list selects the first item. The toggle and the Value setter both pick
        // Down, yet the event log records Down only once.
        d.Init();
        Assert.Equal("Up", d.Value);
        d.OnElementToggle(d.itemButtons[1]);
        d.Value = "Down";
        Assert.Equal("Down", d.selectValue.text);
        Assert.Equal(new[] { false, true }, d.itemButtons.Select(b => b.isOn));

        // Re-initialising keeps the current value when the new list contains it and otherwise
        // takes the first entry. TryGetEnumValue parses the value into DropDownDirction.
        d.Init(new List<string> { "Left", "Down", "Right" });
        Assert.Equal("Down", d.Value);
        Assert.Equal(3, d.itemButtons.Count);
        var dir = DropDownItem.DropDownDirction.Up;
        Assert.True(d.TryGetEnumValue(ref dir));
        Assert.Equal(DropDownItem.DropDownDirction.Down, dir);
        d.Init(new List<string> { "Left" });
        Assert.Equal("Left", d.Value);
        Assert.Single(d.itemButtons);

        // An unlisted value clears Value to the empty string and fires the event with it.
        // TryGetEnumValue then fails and leaves dir unchanged. A later Init selects its only item.
        d.Value = "Nowhere";
        Assert.Equal("", d.Value);
        Assert.False(d.TryGetEnumValue(ref dir));
        Assert.Equal(DropDownItem.DropDownDirction.Down, dir);
        Assert.Equal(new[] { "Down", "" }, got);
        d.Init(new List<string> { "Right" });
        Assert.Equal("Right", d.itemButtons[0].text);
        Assert.True(d.itemButtons[0].isOn);

        // With no menu root, opening moves the drop-down under its root canvas, and closing
        // returns it to the panel it came from.
        var own = Drop("A");
        Set(own, "_menuRoot", null);
        Transform home = Ui("Panel", own.transform.parent).transform;
        own.transform.SetParent(home);
        own.Init();
        own.ToggleFold();
        Assert.Same(own.rootCanvas.transform, own.transform.parent);
        own.ToggleFold();
        Assert.Same(home, own.transform.parent);
    }

    [Fact]
    public void SplashPlaysLogosThenFirstStartSceneOnce()
    {
        // Runs the splash scene twice. The first run ends in Tutorial; after Restart the second
        // ends in Menu, so the first-start scene is shown only once across restarts.
        foreach (string next in new[] { "Tutorial", "Menu" })
        {
            Image logo = null;
            AddScene("Splash", () =>
            {
                var splash = Add<SplashScreen>();
                logo = Ui("Logo", Ui("Canvas").transform, typeof(Image)).GetComponent<Image>();
                splash.splashImage = logo;
                splash.splashAnims = new[] { new SplashScreen.SplashImage(), new SplashScreen.SplashImage { hideDuration = 3 } };
                splash.firstStartUpScene = "Tutorial";
            });
            AddScene("Menu", () => { });
            AddScene("Tutorial", () => { });
            LoadScene("Splash");
            Run(0.8f);
            // The second and third Image children of the logo's canvas turn white at 0.8 s and 2.4
            // s. The scene stays Splash until the next 0.2 s, then changes.
            Assert.Equal(Color.white, logo.transform.parent.GetChild(1).GetComponent<Image>().color);
            Run(1.6f);
            Assert.Equal(Color.white, logo.transform.parent.GetChild(2).GetComponent<Image>().color);
            Assert.Equal("Splash", Application.loadedLevelName);
            Run(0.2f);
            Assert.Equal(next, Application.loadedLevelName);
            Restart();
        }
    }

    [Fact]
    public void LevelSelectPagesSwipesAndLocks()
    {
        LevelListMaker maker = null;
        SelectType1 pager = null;
        Batch(() =>
        {
            maker = Add<LevelListMaker>();
            maker.copyLevel = Ui("Level", maker.transform, typeof(Button), typeof(WidgetButton));
            ((RectTransform)maker.copyLevel.transform).anchoredPosition = new Vector2(10, 20);
            maker.pagebg = Ui("Page", maker.transform);
            // Ten levels, with 2 by 2 tiles per page. Level 5 is expected on page 1, Level_7 at
            // (1300, 30) and Page_2 at x 2560, for 13 children in total.
            maker.tileX = maker.tileY = 2;
            maker.makeNumber = 10;
            maker.autoMaker = true;
            pager = maker.gameObject.AddComponent<SelectType1>();
            pager.rectTransfrom = (RectTransform)maker.transform;
            pager.maxPage = 3;
        });
        Frame();
        System.Func<string, Vector2> at = n => ((RectTransform)maker.transform.Find(n)).anchoredPosition;
        Assert.Equal(new Vector2(1300, 30), at("Level_7"));
        Assert.Equal(new Vector2(2560, 0), at("Page_2"));
        Assert.Equal(13, maker.transform.childCount);
        Assert.Equal(1, maker.GetLevelPage(5));

        // Each leftward swipe advances one page, but the third stays on page 2 and the content
        // rests at x -2560.
        var swipe = new PointerEventData(null) { delta = new Vector2(-100, 0), dragging = true };
        for (int i = 1; i <= 3; i++)
        {
            pager.OnPointerDown(swipe);
            pager.OnDrag(swipe);
            pager.OnEndDrag(swipe);
            Run(2);
            Assert.Equal(System.Math.Min(i, 2), pager.nowPage);
        }
        Assert.Equal(-2560, pager.rectTransfrom.anchoredPosition.x, 0);

        var carousel = Add<SelectType2>();
        carousel.copyLevel = Ui("Car", carousel.transform);
        carousel.loop = true;
        carousel.pageDistance = 500;
        // Four looping cards placed 500 apart. The centred card keeps scale 1, its neighbours
        // shrink to about 0.6 and the opposite card to 0. The last card wraps to x -500.
        carousel.MakeList(4);
        Run(2);
        Assert.Equal(new[] { 10f, 6, 0, 6 }, carousel.list.Select(c => Mathf.Round(c.transform.localScale.x * 10)));
        Assert.Equal(-500, carousel.list[3].transform.localPosition.x, 1);

        var next = Add<NextLevelIsUnlock>();
        Frame();
        Assert.True(On(next));
        // Once level 2 is unlocked, CheckShow hides the next-level marker.
        Main.Sington().GetNowLevelData(2).isunlcok = true;
        next.CheckShow();
        Assert.False(On(next));

        var map = Add<MapViewInfo>();
        map.name = Add<Text>();
        map.view = Add<Image>();
        map.lockImage = Add<Image>();
        // A locked map shows the lock image and a grey tint of 0.5; an unlocked map hides the lock
        // and uses white.
        map.Show(null, "Desert", true);
        Assert.True(map.lockImage.enabled && map.view.color == new Color(0.5f, 0.5f, 0.5f, 1));
        map.Show(null, "Desert", false);
        Assert.True(!map.lockImage.enabled && map.view.color == Color.white);
    }

    [Fact]
    public void GarageDotsAndShopGoesBack()
    {
        Shop shop = null;
        GameObject coinButton = null;
        System.Action build = () =>
        {
            shop = Add<Shop>();
            shop.closeButton = Ui("Close");
            coinButton = Ui("Button", Add<Coins>().transform);
        };
        AddScene("Garage", build);
        AddScene("Level", build);
        AddScene("Loading", () => Add<Loading>());
        LoadScene("Garage");
        var check = Add<GarageUnlockCheck>();
        check.targetGarage = Add<Garage>();
        var dots = new[] { check.carUnlockAvailable = Ui("Car"), check.paintUnlockAvailable = Ui("Paint"), check.tyreUnlockAvailable = Ui("Tyre"), check.upgradeAvailable = Ui("Up") };
        // All four unlock dots stay off at 100 money and turn on at 2000. Selecting garage index 1
        // leaves only the car dot on.
        Main.Sington().GetUserData().money = 100;
        Run(0.3f);
        Assert.Equal(new[] { false, false, false, false }, dots.Select(g => g.activeSelf));
        Main.Sington().GetUserData().money = 2000;
        Run(0.3f);
        Assert.Equal(new[] { true, true, true, true }, dots.Select(g => g.activeSelf));
        check.targetGarage.nowIndex = 1;
        Run(0.3f);
        Assert.Equal(new[] { true, false, false, false }, dots.Select(g => g.activeSelf));

        // Opening the shop hides the coin button. After StartChange to Level, opening it again
        // shows closeButton. Back then goes through Loading, with no ChangeScene left, and reaches
        // Garage within 0.5 s.
        shop.OpenWindow();
        Assert.False(coinButton.activeSelf || shop.closeButton.activeSelf);
        shop.CloseWindow();
        Assert.True(coinButton.activeSelf);
        ChangeScene.StartChange("Level");
        shop.closeButton.SetActive(false);
        shop.OpenWindow();
        Assert.False(coinButton.activeSelf);
        Assert.True(shop.closeButton.activeSelf);
        shop.Back();
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Empty(Object.FindObjectsOfType<ChangeScene>());
        Run(0.5f);
        Assert.Equal("Garage", Application.loadedLevelName);
    }
}
