// The host's part of the game: Unity would load the first scene and run its components. This builds,
// with the engine stand-in's host API, the two scenes the game starts with (the splash at index 0 and
// "Cover" at index 1), loads scene 0 and runs the frame loop for the seconds given (5 by default).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        // The first argument is parsed with the invariant culture, so "2.5" means two and a half
        // seconds on any machine locale. A malformed number throws before any scene is built.
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
        EngineHost.Reset();
        EngineHost.AddScene("Splash", BuildSplash);
        EngineHost.AddScene("Cover", BuildCover);
        EngineHost.LoadScene(0);
        Console.WriteLine("---- scene \"" + Application.loadedLevelName + "\" loaded");
        // Time is checked before each frame. A line is printed when the loaded scene name differs
        // from the last one printed, so a change shows up after the frame that made it. Two loads
        // in one frame count as one change.
        for (string scene = Application.loadedLevelName; Time.unscaledTime < seconds; EngineHost.Frame())
            if (scene != Application.loadedLevelName)
            {
                scene = Application.loadedLevelName;
                // Time is printed with two decimals, so 1.5 s appears as 1.50.
                Console.WriteLine("---- scene \"" + scene + "\" loaded at " + Time.unscaledTime.ToString("0.00") + " s");
            }

        Console.WriteLine("---- after " + seconds + " s: scene \"" + Application.loadedLevelName + "\"");
        // FindObjectOfType gives null when the loaded scene has no Coins, such as when the run
        // ends before Cover is reached. In that case the line is skipped.
        Coins coins = UnityEngine.Object.FindObjectOfType<Coins>();
        if (coins != null) Console.WriteLine("coins shown: " + coins.text.text);
        DailyBonusCtrl daily = UnityEngine.Object.FindObjectOfType<DailyBonusCtrl>();
        // Only nowDay is checked. hasButton is read directly, which relies on the DailyBonusCtrl
        // built by BuildCover, where hasButton is set.
        if (daily != null && daily.nowDay != null)
            Console.WriteLine("daily bonus offers: " + daily.nowDay.day.text + " (+" + daily.nowDay.coins + "), claim button shown: " + daily.hasButton.activeSelf);
        return 0;
    }

    /// <summary>
    /// A 4x4 texture with a full-size rect and a centred pivot, used wherever a component needs
    /// some sprite.
    /// </summary>
    static Sprite Blank()
    {
        return Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Each UI object gets a RectTransform when it is created. It is parented with
    /// worldPositionStays false, so it keeps its local layout under parent (null leaves it at the
    /// root). The listed components are then added in order.
    /// </summary>
    static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Both builders call this first, so each scene gets its own MainCamera-tagged camera and a
    /// root canvas sized to the screen, which their UI hangs under.
    /// </summary>
    static Transform Canvas()
    {
        var camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        GameObject canvas = Ui("Canvas", null, typeof(Canvas));
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        return canvas.transform;
    }

    static void BuildSplash()
    {
        Transform canvas = Canvas();
        GameObject image = Ui("SplashImage", canvas, typeof(Image));
        image.SetActive(false);
        // SplashScreen sits on its own object outside the canvas and reaches the image only
        // through splashImage.
        SplashScreen splash = new GameObject("SplashScreen").AddComponent<SplashScreen>();
        splash.splashImage = image.GetComponent<Image>();
        splash.splashAnims = new[] { new SplashScreen.SplashImage { splashSprite = Blank() }, new SplashScreen.SplashImage { splashSprite = Blank(), useScale = true } };
    }

    static void BuildCover()
    {
        Transform canvas = Canvas();
        new GameObject("BGM").AddComponent<BGMStayCtrl>();

        GameObject coins = Ui("Coins", canvas, typeof(Coins));
        // Coins.Update does nothing until text is set, so the Text child is assigned right away.
        coins.GetComponent<Coins>().text = Ui("Text", coins.transform, typeof(Text)).GetComponent<Text>();
        Ui("Button", coins.transform, typeof(Button));

        SoundSetting sound = Ui("SoundSetting", canvas, typeof(SoundSetting)).GetComponent<SoundSetting>();
        sound.music = Ui("Music", sound.transform, typeof(Toggle)).GetComponent<Toggle>();
        sound.sound = Ui("Sound", sound.transform, typeof(Toggle)).GetComponent<Toggle>();
        sound.music.onValueChanged.AddListener(sound.OnMusic);
        sound.sound.onValueChanged.AddListener(sound.OnSound);

        DailyBonusCtrl daily = Ui("DailyBonus", canvas, typeof(DailyBonusCtrl)).GetComponent<DailyBonusCtrl>();
        // addCoins needs at least days entries, because day i reads addCoins[i].
        daily.addCoins = new[] { 100, 200, 300, 400, 500 };
        daily.list = new DayItem[daily.days];
        for (int i = 0; i < daily.days; i++)
        {
            DayItem day = Ui("Day" + (i + 1), daily.transform, typeof(DayItem), typeof(Animator)).GetComponent<DayItem>();
            day.dailyManage = daily;
            day.coins = daily.addCoins[i];
            // Only the last day has hideMoney set.
            day.hideMoney = i == daily.days - 1;
            day.day = Ui("Day", day.transform, typeof(Text)).GetComponent<Text>();
            // The label is dayHead followed by the one-based day number, so index 0 gives dayHead
            // + "1".
            day.day.text = daily.dayHead + (i + 1);
            day.money = Ui("Money", day.transform, typeof(Text)).GetComponent<Text>();
            day.dayImage = Ui("DayImage", day.transform, typeof(Image)).GetComponent<Image>();
            day.image = Ui("Image", day.transform, typeof(Image)).GetComponent<Image>();
            day.toDay = Ui("ToDay", day.transform, typeof(Image)).GetComponent<Image>();
            day.moneyTextbg = Ui("MoneyBg", day.transform, typeof(Image)).GetComponent<Image>();
            day.hasImage = Ui("Has", day.transform, typeof(Image)).GetComponent<Image>();
            day.notGetBgSprite = Blank();
            day.hasGetBgSprite = Blank();
            daily.list[i] = day;
        }
        daily.closeButton = Ui("Close", daily.transform, typeof(Button));
        daily.hasButton = Ui("Claim", daily.transform, typeof(Button));
        // Main reports this claim button's activeSelf at the end of the run.
        daily.hasButton.GetComponent<Button>().onClick.AddListener(daily.ClaimDaily);
        daily.ADhasButton = Ui("WatchAd", daily.transform, typeof(Button));
    }
}
