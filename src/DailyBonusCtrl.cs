/*
 * Runs a daily check-in window whose streak index and last claim day are kept in PlayerPrefs.
 * Start and each opening of the window run FreashData, which advances, resets or keeps the streak
 * depending on how many days have passed. The streak selects today's DayItem from list, and
 * earlier items are marked as claimed. CheckState turns two PlayerPrefs flags, claimed today and
 * ad bonus open, into one of three looks for that item and its two buttons. A claim goes through
 * DayItem.PlayGetCoins, which calls CanWatchAD; a finished rewarded ad calls WatchReward, which
 * pays the coins again and closes the ad option.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusCtrl : GameWindowInterface   //管理多天的签到账户
{
    /// <summary>
    /// When true, FreashData treats every refresh as the day after the stored one, so each refresh
    /// advances the streak by one without waiting for the calendar.
    /// </summary>
    public bool isTest=false;
    public DayItem[] list;  //全部天数清单
    public Sprite[] dayItemIcons;              //每天的图标

    /// <summary>
    /// Streak length: once the stored index reaches days - 1, the next new day starts again at
    /// index 0. list needs at least days entries, because the index reads it directly.
    /// </summary>
    public int days=5;
    /// <summary>
    /// addCoins and dayItemIcons are both read by child position in FreshDayText, so each needs an
    /// entry for every child DayItem.
    /// </summary>
    public int[] addCoins;
    public string dayHead="DAY ";
    public GameObject closeButton;
    public DayItem nowDay;
    public GameObject hasButton;                        //领取按钮
    public GameObject ADhasButton;                  //激活的广告按钮
    public RewardWatchAdButton WatchADsReward;      //激活的看广告按钮
    /// <summary>
    /// Both keys hold 1 or 0, and FreashDailyData sets both to 0 on each new day.
    /// </summary>
    public static string DailyTodayGet= "DailyTodayGet";
    public static string DailyCanWatchADGet= "DailyCanWatchADGet";  //能否看广告获取
    void Start () {
        // The window is hidden by moving it far off screen rather than by deactivating it;
        // OpenWindow and CloseWindow use the same offset.
        if (!isActivate)
        {
            this.transform.localPosition = new Vector3(0, -10000, 0);
        }
        RegiseWindow(GameWindow.DailyBonus, this);
        FreashData();
    }
	[ContextMenu("FreshDayText")]
    public void FreshDayText(){
		// Child order in the hierarchy decides the day number, so the first child becomes day 1.
		// The last item is flagged hideMoney, which DayItem reads in Awake to mask its amount.
		list = this.gameObject.GetComponentsInChildren<DayItem>();
        for (int i = 0; i < list.Length; i++)
        {
            list[i].day.text = dayHead + (i + 1).ToString();
            list[i].coins = addCoins[i];
            list[i].money.text = list[i].moneyHeadStr+list[i].coins;
            if(i == list.Length-1){
                list[i].hideMoney = true;
            }
            list[i].image.sprite = dayItemIcons[i];
            list[i].image.SetNativeSize();
        }
    }

    /// <summary>
    /// 打开窗口
    /// </summary>
    public override void OpenWindow()
    {
        if (isActivate)//当为激活状态时，关闭按钮。反之打开按钮
        {
            CloseWindow();
            return;
        }

        isActivate = true;

        //打开时调用签到数据刷新
        this.transform.localPosition = new Vector3(0, 0, 0);
        FreashData();
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    public override void CloseWindow()
    {
        this.transform.localPosition = new Vector3(0, -10000, 0);
        isActivate = false;
    }

    /// <summary>
    /// DailyBouns为获得天数
    /// NowDay为多天时记录 天数
    /// </summary>
    //判断当天是否激活按钮
    private void FreashData()
    {
        Debug.Log("刷新日期");
        int dailyBouns = PlayerPrefs.GetInt("DailyBouns", -1);         //连续获得的天数，最大为days -1
        int lastDay = PlayerPrefs.GetInt("NowDay",0);                   //上次获得时的日期（自公元1年1月1日起的第几天）
        int nowDate = 0;
        if(!isTest){
            // Days are counted from DateTime.MinValue, so a streak runs on across the new year.
            nowDate = (int)(System.DateTime.Now.Date - System.DateTime.MinValue).TotalDays;     //今天是自公元1年1月1日起的第几天
        }
        else{
            nowDate = lastDay +1;
        }
        // On first launch the default NowDay of 0 makes the gap far larger than one, so a new
        // player lands on index 0 through the reset branch.
        if (nowDate != lastDay)
        {
            // Example with days = 5: stored index 4 on day N. Refreshing on day N+1 first resets
            // the index to -1 here, and the one-day gap then brings it to 0, so day 1 is today
            // again. Refreshing on day N+3 also gives 0, through the else branch.
            if(dailyBouns==(days - 1))              //若连续天数到达天数最大值
            {
                dailyBouns= -1;                     //重置连续获得天数 为-1
                PlayerPrefs.SetInt("DailyBouns", -1);
            }

            //根据更新状态添加值
            if (nowDate - lastDay == 1)         //如果当前日期减去最后获得日期等于一天
            {
                PlayerPrefs.SetInt("NowDay", nowDate);

                dailyBouns = dailyBouns + 1;         //连续天数加一
                PlayerPrefs.SetInt("DailyBouns", dailyBouns);         //保存连续天数
            }
            else                                //如果当前日期减去最后获得日期不等于一天
            {
                dailyBouns = 0;                  //重置为0
                PlayerPrefs.SetInt("DailyBouns", dailyBouns);    //保存0

                PlayerPrefs.SetInt("NowDay", nowDate);//保存今天日期（覆盖前一日期）
            }

            //赋值显示状态
            for (int i = 0; i < list.Length; i++)
            {
                // Only items before the streak index are marked claimed; the item at the index
                // becomes today, and later items keep their look.
                if (i < dailyBouns)
                {
                    list[i].SetToHasGet();
                }
            }
            // Both branches above leave the index at 0 or more, so it is a valid position whenever
            // list holds days entries.
            nowDay = list[dailyBouns];
            nowDay.ShowAnimate();
            //修正值
            FreashDailyData();
        }
        else
        {
            // On the same day nothing is stored; progress is only redrawn, and the kept flags let
            // CheckState bring back the right button.
            nowDay = list[dailyBouns];
            for (int i = 0; i < list.Length; i++)    //记录的索引值
            {
                if (i <= dailyBouns)                   //索引值小于等于运行的进度
                {
                    if (i == dailyBouns)
                    {
                        list[i].ShowAnimate();
                    }
                    else
                    {
                        list[i].GetALLHas();
                    }
                }
            }
        }

        // CheckState reads nowDay, so it must run after nowDay is set in either branch.
        WatchButtonFun();
        CheckState();
    }
    void ShowCloseButton()
    {
        closeButton.SetActive(true);
    }
      
    /// <summary>
    /// Putting both flags at 0 makes CheckState show the unclaimed look with the claim button.
    /// </summary>
    public void FreashDailyData()
    {
     
        PlayerPrefs.SetInt(DailyTodayGet,0);   //保存当天状态（能否获取）
        PlayerPrefs.SetInt(DailyCanWatchADGet, 0); //保存当天状态（能否获取）
            CheckState();
    }
    /// <summary>
    /// DayItem.PlayGetCoins calls this after a claim; it gives the claimed-with-ad state in
    /// CheckState.
    /// </summary>
    public void CanWatchAD() {
        PlayerPrefs.SetInt(DailyTodayGet, 1);   //保存当天状态（能否获取）
        PlayerPrefs.SetInt(DailyCanWatchADGet, 1); //保存当天状态（能否获取）
            CheckState();
    }
    /// <summary>
    /// Only the ad flag is cleared; with DailyTodayGet still 1, CheckState shows the fully claimed
    /// look.
    /// </summary>
    public void NoCanWathcAD() {
        PlayerPrefs.SetInt(DailyCanWatchADGet, 0); //保存当天状态（能否获取）
            CheckState();
    }
    public static bool isCanWatchADBool()
    {
        return PlayerPrefs.GetInt(DailyCanWatchADGet, 0) == 1;
    }
    /// <summary>
    /// Reads the same key as isGetRewardBool, so the two return the same value.
    /// </summary>
    public static bool isGot()
    {
        return PlayerPrefs.GetInt(DailyTodayGet, 0) == 1;
    }
    public static bool isGetRewardBool()
    {
        return PlayerPrefs.GetInt(DailyTodayGet, 0) == 1;
    }

    /// <summary>
    /// 检测当前的签到状态
    /// </summary>
    public void CheckState()
    {
        Debug.Log("检测签到状态");
        // With both flags 1, only the ad button shows. With the claim flag 1 and the ad flag 0,
        // both buttons are hidden. Any claim flag of 0 shows the claim button, whatever the ad
        // flag holds.
        if (isGetRewardBool() && !isCanWatchADBool())    //若已获取过奖励，并且无法看广告
        {
            Debug.Log(nowDay.name + "全部签到");
            //已经拿到全部的奖励
            nowDay.GetALLHas();
            hasButton.SetActive(false);
            ADhasButton.SetActive(false);
        }
        else if (isGetRewardBool() && isCanWatchADBool())    //若已获取过奖励，并且能看广告获取
        {
            Debug.Log(nowDay.name + "可看广告");
            //已经获取签到但是可以看广告
            nowDay.NotADHas();
            hasButton.SetActive(false);
            ADhasButton.SetActive(true);
        }
        else //当可获得签到时
        {
            Debug.Log(nowDay.name + "尚未签到"); 
            //可以获取
            nowDay.NotHas();
            hasButton.SetActive(true);
            ADhasButton.SetActive(false);

        }
    }
    public void FreashInfo()
    {
        FreashMoneyReward();

    }
    /// <summary>
    /// The day item pays the coins itself and then calls back into CanWatchAD and FreashInfo.
    /// </summary>
    public void ClaimDaily()
    {
        nowDay.PlayGetCoins();
    }
    void OnClickWatchVideo(RewardWatchAdButton target = null)
    {
        Debug.Log("点击看广告");
        SDKManager.Instance().WatchRewardAd(target);
    }
    /// <summary>
    /// Runs on every refresh and sets WatchReward as the finish action and OnClickWatchVideo as the
    /// click action; it does nothing when no ad button is assigned.
    /// </summary>
    public void WatchButtonFun()
    {
        if (WatchADsReward != null)
        {
            WatchADsReward.finishWatchAdAction = WatchReward;
            WatchADsReward.availableActionButton = OnClickWatchVideo;
        }
    }
    void FreashMoneyReward()
    {
    }
    //获取观看广告后的物品
    public void WatchReward()
    {
        // These coins come on top of the ones PlayGetCoins already paid for the claim.
        // NoCanWathcAD then moves the item to the fully claimed look.
        Main.Sington().GetUserData().money+= this.nowDay.coins;
        this.nowDay.GetALLHas();
        nowDay.showAnimator.SetTrigger("GetCoins");
        PlaySound();
        NoCanWathcAD();
        FreashInfo();
    }

    private void PlaySound(){
		DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
	}

    /// <summary>
    /// True only when today's day number matches the stored one.
    /// </summary>
    public static bool IsGot()    //判断是否获取过免费的
    {
        // Uses the same day count as FreashData but ignores isTest, so in test mode the result
        // follows the real calendar.
        int lastDay = PlayerPrefs.GetInt("NowDay", 0);

        int nowDate = (int)(System.DateTime.Now.Date - System.DateTime.MinValue).TotalDays;
        if (nowDate != lastDay)
        {
            return false;       //若两次日期不同 则返回正常设置
        }
        else
        {
            return true;
        }
    }
}
