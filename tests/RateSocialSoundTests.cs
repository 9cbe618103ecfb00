/*
 * Tests the rating dialog, the first-purchase reward button timing, social and store links,
 * analytics event text, the special offer countdown and the sound settings. Components are driven
 * through EngineHost frames and timed runs, and Restart checks what is kept for a new start. Offer
 * builds a SpecialOfferTime and all its references inside one EngineHost.Batch, so the component
 * is fully wired before its first frame, and then runs that frame.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using WelbeVel.Rateme;
using Xunit;

public class RateSocialSoundTests : World
{
    [Fact]
    public void RatemeDialogAfterEnoughLevelsAndStarOpensMarket()
    {
        var reward = Add<FirstPurchaseRewardButton>();
        int firstShows = 0, done = 0;
        reward.firstShowAction.AddListener(() => firstShows++);
        // After 0.6 seconds with no purchase the reward button is hidden.
        EngineHost.Run(0.6f);
        Assert.False(reward.gameObject.activeSelf);

        var rate = RatemeLevelHandler.Instance;
        // Four completions over three distinct levels give a played count of 3 and three callbacks
        // so far; the fourth callback only arrives once the star dialog is answered, when done
        // reaches 4.
        foreach (string level in new[] { "1", "1", "2", "3" })
            rate.CompleteLevel(level, () => done++);
        Assert.Equal(3, done);
        Assert.Equal(3, RatemeLevelHandler.PlayedLevelCount());
        EngineHost.Frame();
        var stars = Object.FindObjectOfType<StarHandler>();
        var buttons = stars.StarRoot.GetComponentsInChildren<StarButton>();
        // Hovering the third star highlights stars one to three and leaves the last two
        // unselected.
        buttons[2].OnPointerEnter(null);
        Assert.Equal(new[] { "StarSelected", "StarSelected", "StarSelected", "StarUnselected", "StarUnselected" }, buttons.Select(s => s.GetComponent<Image>().sprite.name));
        // Clicking the fifth star opens the market page for this app's identifier and disables
        // further rating prompts.
        buttons[4].OnPointerClick(null);
        Assert.Equal(4, done);
        Assert.Equal("market://details?id=" + Application.identifier, Application.lastOpenedURL);
        Assert.True(SDKManager.Instance().IsRatemeDisabled());
        EngineHost.Frame();
        Assert.Null(Object.FindObjectOfType<MessageBox>());

        // Even with an interval of 1, a disabled prompt shows no dialog and the callback runs at
        // once.
        rate.showInterval = 1;
        rate.CompleteLevel("4", () => done++);
        Assert.Equal(5, done);
        EngineHost.Frame();
        Assert.Null(Object.FindObjectOfType<MessageBox>());

        // CheckButtonState shows the reward button, but firstShowAction fires only once across
        // both calls.
        Assert.True(reward.CheckButtonState());
        reward.CheckButtonState();
        Assert.True(reward.gameObject.activeSelf);
        Assert.Equal(1, firstShows);
    }

    [Fact]
    public void SocialButtonsOpenTheirPagesAndStoreLinksBecomeMarket()
    {
        Add<FaceBookButton>().OnPointerUp(null);
        Assert.Equal("https://www.facebook.com/", Application.lastOpenedURL);
        Add<TwitterButton>().OnPointerUp(null);
        Assert.Equal("https://twitter.com/", Application.lastOpenedURL);

        // OpenApp rewrites a Play Store web link to the market scheme for the same id and leaves
        // market links unchanged; the frame before the click lets it hook the button.
        var app = Ui("App", null, typeof(Button), typeof(OpenApp)).GetComponent<OpenApp>();
        app.url = "https://play.google.com/store/apps/details?id=g2";
        EngineHost.Frame();
        app.GetComponent<Button>().OnPointerClick(null);
        Assert.Equal("market://details?id=g2", Application.lastOpenedURL);
        app.url = "market://details?id=g3";
        app.GetComponent<Button>().OnPointerClick(null);
        Assert.Equal("market://details?id=g3", Application.lastOpenedURL);

        // In English, Suoqu loads the Cover scene within two frames instead of showing its conver
        // object.
        EngineHost.AddScene("Cover", () => { });
        var cover = new GameObject("Cover");
        cover.SetActive(false);
        Add<Suoqu>().conver = cover;
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal("Cover", Application.loadedLevelName);
        // Under Simplified Chinese, Suoqu activates conver and OnGooglePlay opens a developer
        // page; finally restores English so later tests are unaffected.
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        try
        {
            cover = new GameObject("Cover");
            cover.SetActive(false);
            var s = Add<Suoqu>();
            s.conver = cover;
            EngineHost.Frame();
            Assert.True(cover.activeSelf);
            s.OnGooglePlay();
            Assert.StartsWith("https://play.google.com/store/apps/dev?", Application.lastOpenedURL);
        }
        finally { Application.systemLanguage = SystemLanguage.English; }
    }

    [Fact]
    public void AnalyticsJoinsWordsWithSceneAsActionAndErrsWithoutAnalytics()
    {
        GoogleAnalyticsV4 ga = null;
        EngineHost.AddScene("Garage", () => ga = Add<GoogleAnalyticsV4>());
        EngineHost.LoadScene("Garage");
        // The logged text is made of the event words, the scene name, an empty label (hence the
        // double space) and the value 0, joined by " | ".
        AnalyticsEvent.LogUnlockItemClickEvent(AnalyticsEvent._map, "", AnalyticsEvent._byCoins);
        Assert.Equal("Unlock Map ByCoins Clicked | Garage |  | 0", ga.loggedEvents.Last());
        var item = Add<AnalyticsEvent>();
        // With sendAnalyticsEvnet off nothing is logged, so the list still holds just the first
        // event.
        item.sendAnalyticsEvnet = false;
        item.LogAnalyticsEvent("Off");
        Assert.Single(ga.loggedEvents);
        // Without a GoogleAnalyticsV4 instance, LogEvent writes an error log instead.
        Object.DestroyImmediate(ga.gameObject);
        AnalyticsEvent.LogEvent("Lost");
        Assert.Contains("Error: Null Google Analytics Instance", EngineHost.Logs);
    }

    SpecialOfferTime Offer(float wait, float show)
    {
        SpecialOfferTime o = null;
        EngineHost.Batch(() =>
        {
            o = Add<SpecialOfferTime>();
            o.waitTime = wait;
            o.showTime = show;
            o.special = Add<UITween>("Special").gameObject;
            o.remainTime = Ui("T1", null, typeof(Text)).GetComponent<Text>();
            o.remainTime2 = Ui("T2", null, typeof(Text)).GetComponent<Text>();
            o.remainShowTime = Ui("T3", null, typeof(Text)).GetComponent<Text>();
        });
        EngineHost.Frame();
        return o;
    }

    [Fact]
    public void SpecialOfferWaitsThenShowsAndKeepsPhasesOverRestart()
    {
        // A wait of 100.5 seconds keeps the offer hidden and shows "01:40", the whole 100 seconds
        // as minutes and seconds.
        var o = Offer(100.5f, 90.25f);
        Assert.Equal(Vector3.zero, o.transform.localScale);
        Assert.Equal("01:40", o.remainShowTime.text);
        Restart();
        // After restart the saved waiting phase is kept, so a wait of 5000 still shows "01:40".
        o = Offer(5000, 90.25f);
        Assert.Equal("01:40", o.remainShowTime.text);

        // Saves a time at the end of the previous year, as total seconds since DateTime.MinValue,
        // so the waiting phase has already passed on the next start.
        PlayerPrefs.SetString("lastRemainTime", (new System.DateTime(System.DateTime.Now.Year - 1, 12, 30) - System.DateTime.MinValue).TotalSeconds.ToString());
        Restart();
        o = Offer(100.5f, 90.25f);
        EngineHost.Frame();
        // The offer is shown with "01:30" left, the whole 90 of the 90.25 show seconds, and the
        // show phase is kept over another restart.
        Assert.Equal(Vector3.one, o.transform.localScale);
        Assert.Equal("01:30", o.remainTime.text);
        Restart();
        o = Offer(100.5f, 90.25f);
        Assert.Equal(Vector3.one, o.transform.localScale);
        Assert.Equal("01:30", o.remainTime2.text);

        // Setting futureTime_30min to "0" ends the show phase within two frames; the offer hides
        // and the next wait reads "03:10", which is 190 seconds.
        PlayerPrefs.SetString("futureTime_30min", "0");
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal(Vector3.zero, o.transform.localScale);
        Assert.Equal("03:10", o.remainShowTime.text);
    }

    [Fact]
    public void SoundTogglesKeepVolumesSwitchSourcesAndPlayMusicAndClicks()
    {
        Toggle music = null, sound = null;
        AudioSource source = null;
        ButtonSound muted = null;
        // Toggles, scene audio and the button sound are all set up in one batch so they start
        // together.
        EngineHost.Batch(() =>
        {
            var set = Add<SoundSetting>();
            set.music = music = Ui("Music", null, typeof(Toggle)).GetComponent<Toggle>();
            set.sound = sound = Ui("Sound", null, typeof(Toggle)).GetComponent<Toggle>();
            music.isOn = sound.isOn = true;
            music.onValueChanged.AddListener(set.OnMusic);
            sound.onValueChanged.AddListener(set.OnSound);
            var scene = Add<SoundOpenClose>();
            scene.audioSource = new System.Collections.Generic.List<AudioSource>();
            source = new GameObject("Engine").AddComponent<AudioSource>();
            source.transform.SetParent(scene.transform);
            muted = Ui("Button", scene.transform).AddComponent<ButtonSound>();
            muted.click = AudioClip.Create("click", 4410, 1, 44100, false);
        });
        EngineHost.Frame();
        Assert.True(source.enabled && music.isOn && sound.isOn);
        // Turning sound off zeroes the mixer volume, disables the AudioSource under SoundOpenClose
        // even though its audioSource list is empty, and stops the button click from playing.
        sound.OnPointerClick(null);
        Assert.Equal(0f, PersistentAudioSettings.MixerVolume);
        Assert.False(source.enabled);
        muted.OnPointerDown(null);
        Assert.False(muted.GetComponent<AudioSource>().isPlaying);
        sound.OnPointerClick(null);
        Assert.Equal(1f, PersistentAudioSettings.MixerVolume);
        Assert.True(source.enabled);
        music.OnPointerClick(null);
        Assert.Equal(0f, PersistentAudioSettings.MusicVolume);

        // After restart the music toggle reads off from the saved zero music volume while sound
        // stays on; within 0.2 seconds the playlist controller has switched from "Game" to "Cover"
        // and is playing.
        Restart();
        MasterAudio.StartPlaylist("Game");
        var set2 = Add<SoundSetting>();
        set2.music = Ui("Music", null, typeof(Toggle)).GetComponent<Toggle>();
        set2.sound = Ui("Sound", null, typeof(Toggle)).GetComponent<Toggle>();
        set2.music.isOn = set2.sound.isOn = true;
        var click = Add<ButtonSound>();
        click.click = AudioClip.Create("click", 4410, 1, 44100, false);
        Add<BGMStayCtrl>();
        EngineHost.Run(0.2f);
        Assert.False(set2.music.isOn);
        Assert.True(set2.sound.isOn);
        Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.Equal(PlaylistController.PlaylistStates.Playing, MasterAudio.OnlyPlaylistController.PlaylistState);
        click.OnPointerDown(null);
        Assert.True(click.GetComponent<AudioSource>().isPlaying);
    }
}
