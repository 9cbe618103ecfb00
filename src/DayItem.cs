/*
 * Shows one day of the check-in strip in one of three looks: NotHas for open, NotADHas for claimed
 * with the ad bonus pending, and GetALLHas for fully claimed. DailyBonusCtrl chooses which look to
 * show. ShowAnimate marks the item as today, which changes which day marker GetALLHas shows.
 * PlayGetCoins handles the claim: it pays the coins, tells dailyManage that the ad bonus is open,
 * copies the amount label and ends in the claimed-with-ad look.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayItem : SDKComponent
{     //一天的签到设置
    public Text day;
    public Image dayImage;
    public Image image;
    public Image toDay;
    public Text money;
    public Image moneyTextbg;
    public Image hasImage;
    public int coins;
    public bool hideMoney;
    public Animator showAnimator;
    public AudioClip sound;
    private AudioSource getCoinsAudio;

    public string moneyHeadStr="+ ";
    public Sprite notGetBgSprite;
    public Sprite hasGetBgSprite;
    public DailyBonusCtrl dailyManage;

    public Color todayColor = Color.white;
    public Color todayMoneyColor = Color.white;

    /// <summary>
    /// Set only by ShowAnimate; GetALLHas then shows the today marker instead of the plain day
    /// image.
    /// </summary>
    bool isToDay = false;


    /// <summary>
    /// Holds the copy of the money label made on claim; GetALLHas hides it, so the amount does not
    /// stay on screen.
    /// </summary>
    GameObject copyMoneyText;
    // Use this for initialization
    void Awake ()
    {
        // The audio source is built at runtime from sound with playOnAwake off, so it plays only
        // through PlaySound.
        getCoinsAudio = gameObject.AddComponent<AudioSource>();
        getCoinsAudio.clip = sound;
        getCoinsAudio.loop = false;
        getCoinsAudio.playOnAwake = false;
        // Replaces any Animator assigned in the Inspector with the one on this object.
        showAnimator = GetComponent<Animator>();
        money.text=moneyHeadStr+ coins;
        // The label text is set once here, so changes to coins or hideMoney made after Awake do
        // not show until another method rewrites it.
        if (hideMoney)
        {
            money.text = "+ ???";
        }
    }
    public void NotHas()      //初始状态时的显示为顶
    {
        image.sprite = notGetBgSprite;
        image.SetNativeSize();
        hasImage.enabled = false;
    }
    /// <summary>
    /// 已领取但是可以观看广告的状态
    /// </summary>
    public void NotADHas()  
    {
        dayImage.enabled = false;
        toDay.enabled = false;

        image.sprite = hasGetBgSprite;
        image.SetNativeSize();
        hasImage.enabled = false;
    }
    public void GetALLHas()     //获得之后的效果，均关闭可更新标签
    {
        if (isToDay)
        {
            toDay.enabled = true;
            dayImage.enabled = false;
        }
        else
        {
            dayImage.enabled = true;
        }
        image.sprite = notGetBgSprite;
        image.SetNativeSize();
        hasImage.enabled = true;
        if (copyMoneyText)
        {
            copyMoneyText.SetActive(false);
        }
        // Clears the amount once the day is fully claimed.
        money.text = string.Empty;
    }
    /// <summary>
    /// 激活当天物品
    /// </summary>
    public void ShowAnimate()
    {
        toDay.enabled = true;
        dayImage.enabled = false;
        isToDay = true;
        Debug.Log("显示今天" + gameObject.name + "状态:" + toDay.enabled);
        toDay.enabled = true;
    }
    public void PlayGetCoins()     
    {       //领取按钮的监听函数
        // Runs first so the stored flags already read as claimed with the ad bonus open;
        // CanWatchAD's own CheckState then sets the buttons.
        dailyManage.CanWatchAD();
        day.color = todayColor;
        money.color = todayMoneyColor;
        Main.Sington().GetUserData().money+= coins;
        money.text = moneyHeadStr + coins;
        // The copy gets the original label's parent, anchored position and unit scale, so the two
        // overlap exactly.
        copyMoneyText= Instantiate(money.gameObject);
        copyMoneyText.transform.parent = money.transform.parent;
        copyMoneyText.GetComponent<RectTransform>().anchoredPosition = money.GetComponent<RectTransform>().anchoredPosition;
        copyMoneyText.transform.localScale = Vector3.one;
        hasImage.enabled = true;
        showAnimator.SetTrigger("GetCoins");
        PlaySound();
        // Ends in the claimed-with-ad look, which matches the flags set by CanWatchAD above.
        NotADHas();
        dailyManage.FreashInfo();
    }

    [ContextMenu("SetToHasGet")]
    public void SetToHasGet()   //直接从外部调用转换函数      测试用
    {
        GetALLHas();
    }

    [ContextMenu("SetToNoGet")]
    public void SetToNoGet()
    {
        NotHas();
    }
    public void PlaySound()
    {
        getCoinsAudio.Play();
    }
}
