/*
 * Drives the game's UI, tween, reward, texture, text and video components through simulated engine
 * frames and checks the results. Each test builds objects with the World helpers Add and Ui, fills
 * their public fields, advances time with EngineHost.Frame or Run, and asserts on transforms,
 * texts, pixels and player states. World's constructor calls Restart, so statics such as
 * TimeManager.scale or the user's money begin from their initial values in every test. Checks
 * taken while a tween is still running use ranges, and exact values are only checked once the
 * tween should have finished.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PromotSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Fit = PromotVideoAspectAdjust.AspectAdjustType;

public class VisualTests : World
{
    /// <summary>
    /// Builds a named UI object that has a RectTransform, optionally under a parent, and returns
    /// its component of type T.
    /// </summary>
    static T UiOf<T>(string name, Transform parent = null) where T : Component { return Ui(name, parent, typeof(T)).GetComponent<T>(); }
    /// <summary>
    /// Each call makes a new 4x4 sprite, so a test can tell two sprites apart by reference even
    /// though their content is identical.
    /// </summary>
    static Sprite NewSprite() { return Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero); }

    [Fact]
    public void MiniMapShowsPointsAndBlocksOnceAndDropsThemOnDisable()
    {
        // The map rect is 100 by 100 and mapScale is 2. The expected positions below match offsets
        // from the player multiplied by 2.
        var map = Ui("Map", null, typeof(MiniMap)).GetComponent<MiniMap>();
        map.mapRect.sizeDelta = new Vector2(100, 100);
        map.mapScale = 2;
        var player = Add<MiniMapPoint>();
        player.type = MiniMapPoint.MiniPointType.Player;
        player.transform.position = new Vector3(10, 0, 10);
        // The offset from the player is (15-10, 5-10) = (5,-5), and times 2 that gives the
        // expected (10,-10).
        var other = Add<MiniMapPoint>();
        other.transform.position = new Vector3(15, 0, 5);
        var far = Add<MiniMapPoint>();
        // Its offset times 2 is (180,-20), far outside the 100 by 100 rect. With alwaysShow off,
        // its icon is expected to be disabled rather than removed.
        far.alwaysShow = false;
        far.transform.position = new Vector3(100, 0, 0);
        var block = Add<MiniMapKuai>();
        block.transform.position = new Vector3(10, 0, 30);
        EngineHost.Frame();
        // Four children are expected: one icon for each of the three points and one for the block.
        Assert.Equal(4, map.mapRect.childCount);
        Assert.Equal(new Vector2(10, -10), other.inMiniMapUI.rectTransform.anchoredPosition);
        Assert.False(far.inMiniMapUI.enabled);
        // Sibling index 0 makes the block draw first in Unity UI, so the point icons are drawn
        // over it.
        Assert.Equal(0, block.inMiniMapUI.transform.GetSiblingIndex());
        // The offset (0, 30-10) = (0,20) times 2 gives (0,40).
        Assert.Equal(new Vector2(0, 40), block.inMiniMapUI.rectTransform.anchoredPosition);

        other.gameObject.SetActive(false);
        block.gameObject.SetActive(false);
        EngineHost.Frame();
        Assert.False(other.inMiniMapUI.gameObject.activeSelf);
        // The count drops to 3 because the block's UI is removed, while the disabled point's icon
        // stays as an inactive child.
        Assert.Equal(3, map.mapRect.childCount);
        other.gameObject.SetActive(true);
        block.gameObject.SetActive(true);
        EngineHost.Frame();
        Assert.True(other.inMiniMapUI.gameObject.activeSelf);
        Assert.Equal(4, map.mapRect.childCount);
    }

    [Fact]
    public void TweenComponentsReachTheirTargets()
    {
        // With the time scale at 0, these tweens still finish, so the test expects them to run
        // independently of TimeManager.scale.
        TimeManager.scale = 0;
        var scale = Add<ScaleAnimation>();
        scale.item = UiOf<RectTransform>("Scaled");
        scale.endValue = Vector3.one * 2;
        scale.loopCount = 1;
        var rot = Add<RotationAnimation>();
        rot.item = UiOf<RectTransform>("Turned");
        rot.endValue = new Vector3(0, 0, 90);
        rot.loopCount = 1;
        var typed = Add<TextAnimation>();
        typed.item = UiOf<Text>("Typed");
        typed.tipInfo = "0123456789";
        typed.endValue = 20;
        typed.loopCount = 1;
        var press = Add<ButtonScaleTween>();
        // A null event argument is passed, so the press handler must not need pointer data.
        press.OnPointerDown(null);
        // The checks at 0.26 s are wide ranges because the tweens are only part of the way to
        // their targets.
        EngineHost.Run(0.26f);
        Assert.InRange(scale.item.localScale.x, 0.4f, 0.6f);
        Assert.InRange(rot.item.localEulerAngles.z, 18f, 27f);
        Assert.InRange(typed.item.text.Length, 4, 6);
        EngineHost.Run(0.8f);
        Assert.Equal(Vector3.one * 2, scale.item.localScale);
        Assert.Equal(90f, rot.item.localEulerAngles.z, 2);
        Assert.Equal("0123456789", typed.item.text);
        Assert.Equal(press.scaleTarget, press.transform.localScale);
        press.OnPointerUp(null);
        EngineHost.Run(0.4f);
        Assert.Equal(Vector3.one, press.transform.localScale);

        // The scale is set back to 1 before the unlock shake, so the later Run calls advance it at
        // normal speed.
        TimeManager.scale = 1;
        var unlock = Add<UnlockAnimate>();
        unlock.list = new[] { new GameObject("A").transform, new GameObject("B").transform };
        unlock.shake();
        EngineHost.Frame();
        // After one frame the first item is still untouched while the second is already shrinking,
        // so the items are expected to animate in a staggered order.
        Assert.Equal(Vector3.one, unlock.list[0].localScale);
        Assert.True(unlock.list[1].localScale.x < 0.99f);
        EngineHost.Run(0.12f);
        Assert.NotEqual(Vector3.one, unlock.list[0].localScale);
        EngineHost.Run(1f);
        // A tolerance of 0.01 allows for float drift once every item has returned to unit scale.
        Assert.All(unlock.list, t => Assert.True((t.localScale - Vector3.one).magnitude < 0.01f));

        var tips = Add<ChangeTips>();
        tips.strs = new[] { "a", "b" };
        tips.tipsSprite = new[] { NewSprite(), NewSprite() };
        tips.tipsImage = UiOf<Image>("Tip");
        EngineHost.Frame();
        Sprite first = tips.tipsImage.sprite;
        Assert.Contains(first, tips.tipsSprite);
        // The first sprite is picked from tipsSprite and starts almost transparent. It fades in to
        // full alpha within 0.6 s.
        Assert.True(tips.tipsImage.color.a < 0.2f);
        EngineHost.Run(0.6f);
        Assert.Equal(1f, tips.tipsImage.color.a);
        EngineHost.Run(1.5f);
        // After 2.1 s in total, a different sprite is expected. Two separate sprites are needed so
        // that Assert.NotSame can detect the swap.
        Assert.NotSame(first, tips.tipsImage.sprite);
    }

    [Fact]
    public void RewardsCountCoinsUpAndAddThem()
    {
        // The user data is shared through the Main singleton. World's restart resets statics
        // between tests, so the starting money is read here instead of being assumed.
        var user = Main.Sington().GetUserData();
        int money = user.money;
        var reward = Add<RewardResponses>();
        var cashTween = UiOf<UITween>("Cash");
        cashTween.tweenName = reward.tweenName;
        reward.cashAnim = cashTween.gameObject;
        reward.cashAnimText = UiOf<Text>("Plus", cashTween.transform);
        EngineHost.Frame();
        Assert.False(reward.cashAnim.activeSelf);
        // CoinReward sets the "+50" label immediately but credits the money only later: the
        // balance is unchanged at 0.14 s and credited by 0.34 s.
        reward.CoinReward(50);
        Assert.Equal("+50", reward.cashAnimText.text);
        EngineHost.Run(0.14f);
        Assert.Equal(money, user.money);
        Assert.InRange(cashTween.transform.localScale.x, 0.3f, 0.95f);
        EngineHost.Run(0.2f);
        Assert.Equal(money + 50, user.money);
        Assert.Equal(Vector3.one, cashTween.transform.localScale);

        reward.TargetText = UiOf<Text>("Total");
        reward.TargetText.text = "100";
        // With the scale at 0.5, CoinRewardWithAnim credits the money at once, giving money+100
        // across both rewards. The on-screen counter then counts from 100 to 150, and the scale
        // must still be 0.5 afterwards.
        TimeManager.scale = 0.5f;
        reward.CoinRewardWithAnim(50);
        Assert.Equal(money + 100, user.money);
        EngineHost.Run(0.5f);
        // At 0.5 s the counter is part-way, between 120 and 130. By 1.1 s it shows 150 and the
        // reward object has deactivated itself.
        Assert.InRange(int.Parse(reward.TargetText.text), 120, 130);
        EngineHost.Run(0.6f);
        Assert.Equal("150", reward.TargetText.text);
        Assert.False(reward.gameObject.activeSelf);
        Assert.Equal(0.5f, TimeManager.scale);

        // The promotion switch is read by MoreGameAnimation. While it is on, the "No" object must
        // be hidden.
        PromotSystemManagers.Instance().enablePromot = true;
        var more = Add<MoreGameAnimation>();
        more.hasObject = new GameObject("Has");
        more.noObject = new GameObject("No");
        more.yoAnimation = Add<UiAnimation>();
        more.timeDuration = 1;
        var shake = Add<UITween>();
        shake.tweenName = "yojoShake";
        EngineHost.Frame();
        Assert.True(shake.isShow);
        Assert.False(more.noObject.activeSelf);
        // timeDuration is 1, so after SetHide the shake tween stays hidden at 0.9 s and is shown
        // again by 1.1 s.
        shake.SetHide();
        EngineHost.Run(0.9f);
        Assert.False(shake.isShow);
        EngineHost.Run(0.2f);
        Assert.True(shake.isShow);
        PromotSystemManagers.Instance().enablePromot = false;
        // Turning promotion off is expected to swap the objects one frame later: "No" shown and
        // "Has" hidden.
        EngineHost.Frame();
        Assert.True(more.noObject.activeSelf && !more.hasObject.activeSelf);
    }

    [Fact]
    public void TextureUtilityFitsScalesAndCombines()
    {
        Assert.Equal(new Vector2(960, 536), TextureUtility.GetFitScreenshotSize(new Vector2(1000, 600)));
        var ramp = TextureUtility.CreateTexture(2, 1);
        ramp.SetPixels(new[] { Color.black, Color.white });
        ramp.wrapMode = TextureWrapMode.Clamp;
        // Clamp wrapping keeps the edge samples from blending with the opposite side, so
        // stretching the black-white pair to four pixels gives 0, 0, 0.5, 1. The values are
        // rounded to tenths to absorb filtering error.
        Color[] scaled = TextureUtility.ScaleTexture(ramp, new Vector2(4, 1)).GetPixels();
        Assert.Equal(new[] { 0f, 0f, 0.5f, 1f }, scaled.Select(c => Mathf.Round(c.r * 10) / 10));

        var photo = TextureUtility.CreateTexture(4, 4, TextureFormat.RGBA32);
        photo.SetPixels(Enumerable.Repeat(new Color(1, 0, 0, 0.5f), 16).ToArray());
        var logo = TextureUtility.CreateColorTexture(Color.blue, new Vector2(2, 2));
        // Pixel 0 of GetPixels is the bottom-left corner, which lies under a LowerLeft logo. At
        // 0.5 the expected result is an even red-blue mix that keeps the photo's half alpha:
        // (128,0,128,128).
        Color[] lower = TextureUtility.CombineTexture(photo, logo, TextAnchor.LowerLeft, 0.5f).GetPixels();
        Assert.Equal(new Color32(128, 0, 128, 128), (Color32)lower[0]);
        // GetPixels lists rows from bottom to top, so index 15 of a 4x4 texture is the top-right
        // pixel, which is fully blue with an UpperRight anchor.
        Assert.Equal(1f, TextureUtility.CombineTexture(photo, logo, TextAnchor.UpperRight).GetPixels()[15].b);
        // With a null logo, the same photo instance comes back unchanged instead of a new texture.
        Assert.Same(photo, TextureUtility.CombineTexture(photo, null, TextAnchor.LowerLeft));
    }

    [Fact]
    public void TextureUtilityRules()
    {
        Assert.Equal(new Vector2(1280, 720), TextureUtility.GetFitScreenshotSize(new Vector2(2000, 100)));
        var wide = TextureUtility.CreateColorTexture(Color.red, new Vector2(5, 3));
        var dot = TextureUtility.CreateColorTexture(Color.blue, new Vector2(2, 1));
        Color[] mid = TextureUtility.CombineTexture(wide, dot, TextAnchor.MiddleCenter).GetPixels();
        // Skipping 5 and taking 5 selects the middle row of the 5x3 texture. The 2-wide dot is
        // centred with its odd leftover pixel on the right, which gives r b b r r.
        Assert.Equal("rbbrr", string.Concat(mid.Skip(5).Take(5).Select(c => c.b > 0.5f ? 'b' : 'r')));
        var copy = TextureUtility.InstanceTexture(wide);
        wide.SetPixel(0, 0, Color.green);
        // The copy must not share pixels with the source: a later change to wide must not show up
        // in it.
        Assert.Equal(Color.red, copy.GetPixel(0, 0));
        Assert.Equal(TextureFormat.RGB24, copy.format);
    }

    [Fact]
    public void TextIsWrappedColouredAndOutlined()
    {
        var log = Ui("Log", null, typeof(Text), typeof(ScrollableText)).GetComponent<ScrollableText>();
        log.textCompoment = log.GetComponent<Text>();
        log.textCompoment.fontSize = 20;
        log.textCompoment.rectTransform.sizeDelta = new Vector2(200, 100);
        log.pageCount = 2;
        EngineHost.Frame();
        // With pageCount 2 and fontSize 20, the expected height is 2 × 20 = 40.
        Assert.Equal(40f, log.textCompoment.rectTransform.rect.height);
        log.Append("0123456789ABCDEFGHIJKLMNO", Color.red);
        // At a width of 200 and fontSize 20, 10 characters fit on a line, so the 25 characters
        // become 10, 10 and 5. Continuation lines are indented by four spaces, and each line gets
        // its own colour tag.
        Assert.Equal("<color=#FF0000FF>0123456789</color>\n<color=#FF0000FF>    ABCDEFGHIJ</color>\n<color=#FF0000FF>    KLMNO</color>", log.textCompoment.text);
        // Three lines at fontSize 20 grow the rect to 60, above the two-page minimum.
        Assert.Equal(60f, log.textCompoment.rectTransform.rect.height);

        var vertex = new UIVertex { color = Color.white };
        var nicer = Ui("Nicer", null, typeof(Text), typeof(NicerOutline)).GetComponent<NicerOutline>();
        var verts = new List<UIVertex> { vertex };
        nicer.ModifyVertices(verts);
        // One input vertex becomes nine: eight offset copies at the corners and edges, followed by
        // the original as the last entry.
        Assert.Equal(new[] { new Vector3(1, -1), new Vector3(1, 1), new Vector3(-1, -1), new Vector3(-1, 1), new Vector3(1, 0), new Vector3(-1, 0), new Vector3(0, -1), new Vector3(0, 1), Vector3.zero }, verts.Select(v => v.position));
        Assert.Equal(0, verts[0].color.r);
        // The copies take the outline colour, with red at 0, while the final entry keeps the
        // original white vertex colour.
        Assert.Equal(vertex.color, verts[8].color);

        var best = Ui("Best", null, typeof(Text), typeof(BestFitOutline));
        var text = best.GetComponent<Text>();
        text.text = "ab";
        text.resizeTextForBestFit = true;
        text.resizeTextMaxSize = 41;
        text.rectTransform.sizeDelta = new Vector2(100, 20);
        best.GetComponent<BestFitOutline>().effectDistance = new Vector2(2, -2);
        verts = new List<UIVertex> { vertex };
        best.GetComponent<BestFitOutline>().ModifyVertices(verts);
        // Only four corner copies and the original are expected. The offsets are ±1 even though
        // effectDistance is set to (2,-2).
        Assert.Equal(new[] { new Vector3(1, -1), new Vector3(1, 1), new Vector3(-1, -1), new Vector3(-1, 1), Vector3.zero }, verts.Select(v => v.position));
    }

    [Fact]
    public void ScrollableTextWrappingRules()
    {
        var log = Ui("Log", null, typeof(Text), typeof(ScrollableText)).GetComponent<ScrollableText>();
        log.textCompoment = log.GetComponent<Text>();
        log.textCompoment.fontSize = 10;
        log.textCompoment.rectTransform.sizeDelta = new Vector2(40, 100);
        log.pageCount = 3;
        // The format "{1}" writes only the text, so the expected strings carry no colour tags.
        log.colorFormat = "{1}";
        EngineHost.Frame();
        // A width of 40 at fontSize 10 fits 4 characters per line. The blank line between the \r\n
        // pairs is dropped, the trailing spaces are trimmed, and the leftover "i" is indented.
        log.Append("abcd\r\n\r\nefghi  ");
        Assert.Equal(new[] { "abcd", "efgh", "    i" }, log.nowMessage);
        log.Append("jk\nlm");
        log.Append("");
        // "jk\nlm" adds two lines and the empty append adds none, so 3 + 2 = 5 messages.
        Assert.Equal(5, log.messages.Count);
        // Five lines at fontSize 10 give a height of 50, which exceeds the 3-page minimum of 30.
        Assert.Equal(50f, log.textCompoment.rectTransform.rect.height);
        Assert.Equal("abcd\nefgh\n    i\njk\nlm", log.textCompoment.text);
        // The colour is expected as RGBA hex: 200, 0, 15, 128 become C8, 00, 0F, 80.
        Assert.Equal("#C8000F80", log.GetColorHexString(new Color32(200, 0, 15, 128)));

        log.textCompoment.rectTransform.sizeDelta = new Vector2(5, 100);
        EngineHost.Frame();
        // At a width of 5, not even one 10-pixel character fits, so the line is expected to stay
        // whole instead of being split.
        log.Append("a long line stays whole");
        Assert.Equal(new[] { "a long line stays whole" }, log.nowMessage);
        log.ClearMessage();
        Assert.Empty(log.messages);
        Assert.Equal("", log.textCompoment.text);
        // After clearing, the height falls back to pageCount × fontSize = 3 × 10 = 30.
        Assert.Equal(30f, log.textCompoment.rectTransform.rect.height);
    }

    [Fact]
    public void VideoDemoListsLoadsPlaysAndCyclesSpeeds()
    {
        string folder = Application.streamingAssetsPath;
        Directory.CreateDirectory(folder);
        // Only the file with the upper-case MP4 extension should be listed; the .txt file is
        // expected to be ignored.
        File.WriteAllText(Path.Combine(folder, "clip.MP4"), "x");
        File.WriteAllText(Path.Combine(folder, "notes.txt"), "x");
        var demo = Add<MedaiPlayerTestDemo>();
        demo.scrMedia = demo.gameObject.AddComponent<MediaPlayerCtrl>();
        demo.folderInputField = UiOf<InputField>("Folder");
        demo.videoFileInputField = UiOf<InputField>("File");
        for (int i = 0; i < 2; i++) demo.buttons.Add(UiOf<Button>("B" + i));
        var labels = demo.buttons.Select(b => UiOf<Text>("Text", b.transform)).ToList();
        EngineHost.Frame();
        Assert.Empty(demo.videoFiles);
        // Buttons without a matching file are labelled "Null", and before a scan that applies to
        // every button.
        Assert.Equal("Null", labels[0].text);

        demo.ScanVideoFile(folder + "/");
        Assert.Equal(new[] { "clip.MP4" }, demo.videoFiles);
        Assert.Equal(new[] { "clip.MP4", "Null" }, labels.Select(l => l.text));
        demo.buttons[0].onClick.Invoke();
        EngineHost.Frame();
        Assert.Equal("file://" + folder + "/clip.MP4", demo.videoFileInputField.text);
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING, demo.scrMedia.GetCurrentState());
        var speeds = new List<float>();
        for (int i = 0; i < 4; i++) { demo.NextSpeed(); speeds.Add(demo.currentSpeed); }
        // Starting from speed 1, NextSpeed is expected to cycle through 2, 4 and 0.5 and then back
        // to 1.
        Assert.Equal(new[] { 2f, 4f, 0.5f, 1f }, speeds);
        EngineHost.Run(3.1f);
        // After 3.1 s the one-byte clip is expected to have finished, and Play clears the finished
        // flag again.
        Assert.True(demo.m_bFinish);
        demo.Play();
        Assert.False(demo.m_bFinish);
    }

    [Fact]
    public void PromotVideoStatesFollowThePathAndImagesFitTheArea()
    {
        string file = Path.Combine(DataFolder, "promo.mp4");
        File.WriteAllText(file, "x");
        var states = Add<PromotVideoPlayerStates>();
        states.availableItems.Add(new GameObject("On"));
        states.unAvailableItems.Add(new GameObject("Off"));
        var ctrl = Add<MediaPlayerCtrl>();
        var screen = UiOf<RawImage>("Screen");
        ctrl.m_TargetMaterial = new[] { screen.gameObject };
        ctrl.m_bAutoPlay = false;
        PromotVideoPlayer player = null;
        // The private videoCtrl field is set by reflection, so the field name must match
        // PromotVideoPlayer. The Add call and both field assignments are made inside the same
        // Batch call.
        EngineHost.Batch(() =>
        {
            player = Add<PromotVideoPlayer>();
            typeof(PromotVideoPlayer).GetField("videoCtrl", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, ctrl);
            player.playerState.Add(states);
        });
        // With no video path set, the unavailable items are shown and the available ones are
        // hidden.
        Assert.True(states.unAvailableItems[0].activeSelf && !states.availableItems[0].activeSelf);
        player.SetVideoFilePath(file);
        EngineHost.Frame();
        Assert.True(player.isPlaying);
        Assert.True(states.availableItems[0].activeSelf && !states.unAvailableItems[0].activeSelf);
        // While playing, the target RawImage is expected to show Unity's black texture.
        Assert.Same(Texture2D.blackTexture, screen.texture);
        // An empty path returns the controller to NOT_READY and shows the unavailable items again.
        player.SetVideoFilePath("");
        Assert.Equal(MediaPlayerCtrl.MEDIAPLAYER_STATE.NOT_READY, ctrl.GetCurrentState());
        Assert.True(states.unAvailableItems[0].activeSelf);

        var area = UiOf<RectTransform>("Area");
        area.sizeDelta = new Vector2(96, 96);
        var fit = area.gameObject.AddComponent<PromotVideoAspectAdjust>();
        fit.limitAreaRect = area;
        fit.videoImage = UiOf<RawImage>("Video", area);
        fit.videoImage.texture = new Texture2D(200, 100);
        var sizes = new List<Vector2>();
        // The 200x100 texture has a 2:1 aspect and the area is 96x96. FitInside gives 96x48,
        // FitOutside gives 192x96, the in-between mode averages them to 144x72, and NoScaling
        // leaves the area size.
        foreach (var type in new[] { Fit.NoScaling, Fit.FitInside, Fit.FitOutside, Fit.FitBetweenInsideAndOutSide })
        {
            fit.adjustType = type;
            EngineHost.Frame();
            sizes.Add(fit.videoImage.rectTransform.rect.size);
        }
        Assert.Equal(new[] { new Vector2(96, 96), new Vector2(96, 48), new Vector2(192, 96), new Vector2(144, 72) }, sizes);
    }
}
