/*
 * Tests stored game data and the daily bonus window through the World base class.
 * GameDataLoadsSavesAndResets edits level and user records, calls Restart and checks which values
 * survive it and what each Reset call restores. The two daily tests share the daily field.
 * OpenDailyScene must run first: it builds a Menu scene with a DailyBonusCtrl and five DayItem
 * rows. Day then rewrites the stored streak keys and reopens the window to read which row counts
 * as today.
 */
using System;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataAndDailyTests : World
{
    DailyBonusCtrl daily;

    /// <summary>
    /// Creates a child object named after the component type and returns that component, so each
    /// DayItem text and image slot gets its own object.
    /// </summary>
    static T New<T>(Transform parent) where T : Component
    {
        return Ui(typeof(T).Name, parent, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// Reads the balance from the singleton on every access, so it reflects the data reloaded after
    /// a Restart.
    /// </summary>
    static int Money { get { return Main.Sington().GetUserData().money; } }

    void OpenDailyScene()
    {
        EngineHost.AddScene("Menu", () =>
        {
            daily = Ui("Daily").AddComponent<DailyBonusCtrl>();
            // Row i pays 100 * (i + 1) coins, giving 100, 200, 300, 400 and 500 for the five rows.
            daily.list = new DayItem[5];
            for (int i = 0; i < 5; i++)
            {
                DayItem d = Ui("Day" + i, daily.transform, typeof(Animator)).AddComponent<DayItem>();
                d.day = New<Text>(d.transform); d.money = New<Text>(d.transform);
                d.dayImage = New<Image>(d.transform); d.image = New<Image>(d.transform);
                d.toDay = New<Image>(d.transform); d.hasImage = New<Image>(d.transform);
                d.coins = 100 * (i + 1); d.dailyManage = daily; daily.list[i] = d;
            }
            daily.hasButton = Ui("Claim"); daily.ADhasButton = Ui("ClaimAd"); daily.closeButton = Ui("Close");
            daily.WatchADsReward = New<RewardWatchAdButton>(daily.transform);
        });
        // The Frame after loading lets the scene builder run, so daily is assigned before any test
        // touches it.
        EngineHost.LoadScene("Menu");
        EngineHost.Frame();
    }

    /// <summary>
    /// Seeds the last visit day, the streak and the claimed flag, then closes and reopens the
    /// window so it reads them again. Returns the index of the row marked today, or -1 if nowDay is
    /// not in the list. For example, Day(today - 1, 1, true) is expected to give row 2.
    /// </summary>
    int Day(int lastDay, int streak, bool claimed = false)
    {
        PlayerPrefs.SetInt("NowDay", lastDay);
        PlayerPrefs.SetInt("DailyBouns", streak);
        PlayerPrefs.SetInt(DailyBonusCtrl.DailyTodayGet, claimed ? 1 : 0);
        daily.CloseWindow();
        daily.OpenWindow();
        return Array.IndexOf(daily.list, daily.nowDay);
    }

    [Fact]
    public void GameDataLoadsSavesAndResets()
    {
        Main main = Main.Sington();
        Assert.Equal("Level 3", main.GetNowLevelData(3).showName);
        Assert.Null(main.GetNowLevelData(99));
        Assert.Equal(new[] { "car1", "car2", "car3", "car4", "car5", "car6" }, main.GetAnyData<GDECarData>("Car").ConvertAll(c => c.Key));
        main.GetUserData().money = 750;
        main.GetNowLevelData(3).best = 12.5f;
        main.GetNowLevelData(3).unlockMoney = 1;
        // Restart after the edits checks that money, the best time and unlockMoney survive it, not
        // just their in-memory copies.
        Restart();
        GDELevelDataData level = Main.Sington().GetNowLevelData(3);
        Assert.Equal(750, Money);
        Assert.Equal(12.5f, level.best);
        level.Reset_best();
        Assert.Equal(0f, level.best);
        Assert.Equal(1, level.unlockMoney);
        level.positions.Add(Vector3.one);
        level.Set_positions();
        level.Reset_positions();
        Assert.Empty(level.positions);
        level.positions.Add(Vector3.one);
        level.Set_positions();
        // ResetAll is expected to restore unlockMoney to 300 and clear positions. The second
        // Restart confirms that 300 is the value kept afterwards.
        level.ResetAll();
        Assert.Equal(300, level.unlockMoney);
        Assert.Empty(level.positions);
        Restart();
        Assert.Equal(300, Main.Sington().GetNowLevelData(3).unlockMoney);
    }

    [Fact]
    public void DailyClaimThenAdPaysTwice()
    {
        OpenDailyScene();
        Assert.Same(daily.list[0], daily.nowDay);
        Assert.True(daily.hasButton.activeSelf);
        daily.OpenWindow();
        Assert.Equal(Vector3.zero, daily.transform.localPosition);
        // The balance goes to 600 after the claim and 700 after the ad, so each pays the 100 coins
        // of row 0. The starting balance comes from the stored user data, since it is not set
        // here.
        daily.ClaimDaily();
        Assert.Equal(600, Money);
        Assert.False(daily.hasButton.activeSelf);
        Assert.True(daily.ADhasButton.activeSelf);
        daily.WatchADsReward.OnClickWatchVideo();
        Assert.Equal(700, Money);
        Assert.False(daily.ADhasButton.activeSelf);
        daily.OpenWindow();
        // Once both rewards are taken, reopening leaves the window inactive and parked at y
        // -10000.
        Assert.False(daily.isActivate);
        Assert.Equal(-10000f, daily.transform.localPosition.y);
    }

    [Fact]
    public void DailyStreakRules()
    {
        OpenDailyScene();
        // Counts days since DateTime.MinValue, the same count the window writes to NowDay on its
        // first open.
        int today = (int)(DateTime.Now.Date - DateTime.MinValue).TotalDays;
        Assert.Equal(today, PlayerPrefs.GetInt("NowDay"));
        Assert.Equal(0, PlayerPrefs.GetInt("DailyBouns"));
        Assert.Equal(2, Day(today - 1, 1, true));
        Assert.Equal(today, PlayerPrefs.GetInt("NowDay"));
        Assert.Equal("", daily.list[1].money.text);
        Assert.True(daily.hasButton.activeSelf);
        // A three-day gap and a streak of 4 both return to row 0, since a streak of 4 would
        // advance past the fifth row. A visit already claimed today stays on row 3 with both claim
        // buttons hidden.
        Assert.Equal(0, Day(today - 3, 2));
        Assert.Equal(0, Day(today - 1, 4));
        Assert.Equal(3, Day(today, 3, true));
        Assert.Equal("", daily.list[2].money.text);
        Assert.False(daily.hasButton.activeSelf);
        Assert.False(daily.ADhasButton.activeSelf);
    }
}
