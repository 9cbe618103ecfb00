/*
 * Builds analytics event names from fixed word constants and sends them to GoogleAnalyticsV4. The
 * Log...Event helpers put the words in the order prefix, item, keyword, type, stage. The params
 * LogEvent joins those words through InfoBuilder into one category string. It and the
 * single-string LogEvent send that category with the current level name as action, an empty label
 * and value 0. The CheckLogEvent overloads and the sendAnalyticsEvnet field let one component
 * switch its own logging off, while the static helpers always log.
 */
using UnityEngine;
using System.Text;
using System;

public class AnalyticsEvent : MonoBehaviour {

    public const string _unlock = "Unlock";
    public const string _upgrade = "Upgrade";
    public const string _vehicle = "Vehicle";
    public const string _map = "Map";
    public const string _paint = "Paint";
    public const string _wheel = "Wheel";
    public const string _gameMode = "GameMode";
    public const string _unlockVehicle = "UnlockVehicle";
    public const string _unlockScene = "UnlockMap";
    public const string _unlockPaint = "UnlockPaint";
    public const string _unlockWheel = "UnlockWheel";
    public const string _unlockGameMode = "UnlockGameMode";
    public const string _upgradeVehicle = "UpgradeVehicle";
    public const string _freeCoin = "Free Coins";
    public const string _addOil = "Add Oil";
    public const string _flyGift = "Fly Gift";
    public const string _clicked = "Clicked";
    public const string _success = "Success";
    public const string _coins = "Coins";
    public const string _dollar = "Dollar";
    public const string _watchAd = "Watch Ad";
    public const string _gold = "Gold";
    public const string _by = "By";
    public const string _byCoins = "ByCoins";
    public const string _byDollar = "ByDollar";
    public const string _byWatchAd = "ByWatch Ad";
    public const string _byGold = "ByGold";
    public const string _show = "Show";
    public const string _showMenu = "Show Menu";
    public const string _showButton = "Show Button";
    public const string _inGamePlay = "InGamePlay";
    public const string _purchaseRemoveAd = "Purchase Remove Ad";
    public const string _houseAdBaner = "HouseAdBanner";
    public const string _houseAdNewsPanel = "HouseAdNewsPanel";
    public const string _houseAdInterstitial = "HouseAdInterstitial";
    /// <summary>
    /// Extra word for subclasses to add to their event text; InterstitalHouseAdPanel prepends it to
    /// the keywords it logs.
    /// </summary>
    public string analyticsKeyWord = string.Empty;
    /// <summary>
    /// Per-component switch read by LogAnalyticsEvent and by subclasses through CheckLogEvent; when
    /// false, their wrapped logging calls are skipped.
    /// </summary>
    public bool sendAnalyticsEvnet = true;

    /// <summary>
    /// Runs the action only if the component exists, has logging on and the action is non-null; a
    /// null item makes the call do nothing.
    /// </summary>
    public static void CheckLogEvent(AnalyticsEvent item, Action analyticsEvent)
    {
        if (item != null && item.sendAnalyticsEvnet && analyticsEvent != null)
        {
            analyticsEvent.Invoke();
        }
    }
    public static void CheckLogEvent(bool sendAnalyticsEvnet ,Action analyticsEvent)
    {
        if (sendAnalyticsEvnet && analyticsEvent != null)
        {
            analyticsEvent.Invoke();
        }
    }
    public void LogAnalyticsEvent(string eventCategory)
    {
        CheckLogEvent(sendAnalyticsEvnet, () =>
         {
             AnalyticsEvent.LogEvent(eventCategory);
         });
    }
    #region KeyWordBuilder
    /// <summary>
    /// Joins _gameMode and keyword with no space before building, unlike the click and success
    /// helpers. Keyword "Race" with unlockType "ByCoins" logs "GameModeRace ByCoins Show Menu",
    /// while LogUnlockGameModeClick logs "Unlock GameMode Race ByCoins Clicked".
    /// </summary>
    public static void LogUnlockGameModeShowMenu(string keyword,string unlockType )
    {
        LogItemShowMenuEvent(_gameMode + keyword, unlockType);
    }
    public static void LogUnlockGameModeClick(string keyword, string unlockType)
    {
        LogUnlockItemClickEvent(_gameMode, keyword, unlockType);
    }
    public static void LogUnlockGameModeSuccess(string keyword, string unlockType)
    {
        LogUnlockItemSuccessEvent(_gameMode, keyword, unlockType);
    }





    public static void LogItemShowEvent(string itemType)
    {
        LogEvent(itemType, _show);
    }
    public static void LogItemShowEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, _show);
    }


    public static void LogItemShowMenuEvent(string itemType)
    {
        LogEvent(itemType, _showMenu);
    }
    public static void LogItemShowMenuEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, _showMenu);
    }
    
    public static void LogItemClickEvent(string itemType)
    {
        LogEvent(itemType, _clicked);
    }
    public static void LogItemClickEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, _clicked);
    }
    public static void LogItemClickEvent(string itemType, string keyword, string buttonType)
    {
        LogEvent(itemType, keyword, buttonType, _clicked);
    }
    
    public static void LogItemSuccessEvent(string itemType)
    {
        LogEvent(itemType, _success);
    }
    public static void LogItemSuccessEvent(string itemType, string keyword)
    {
        LogEvent(itemType, keyword, _success);
    }
    public static void LogItemSuccessEvent(string itemType, string keyword ,string buttonType)
    {
        LogEvent(itemType, keyword ,buttonType ,_success);
    }
    
    public static void LogUnlockItemShowMenuEvent(string itemType)
    {
        LogEvent(_unlock, itemType, _showMenu);
    }
    public static void LogUnlockItemShowMenuEvent(string itemType , string keyword)
    {
        LogEvent(_unlock, itemType, keyword ,_showMenu);
    }
    
    public static void LogUnlockItemClickEvent(string itemType, string unlockType)
    {
        LogEvent(_unlock, itemType, unlockType, _clicked);
    }
    public static void LogUnlockItemClickEvent(string itemType, string keyword , string unlockType)
    {
        LogEvent(_unlock, itemType, keyword , unlockType, _clicked);
    }
    
    public static void LogUnlockItemSuccessEvent(string itemType, string unlockType)
    {
        LogEvent(_unlock, itemType, unlockType, _success);
    }
    public static void LogUnlockItemSuccessEvent(string itemType, string keyword, string unlockType)
    {
        LogEvent(_unlock, itemType, keyword, unlockType, _success);
    }
    #endregion
    /// <summary>
    /// The helpers above reach this overload with two to five words. A single string binds to
    /// LogEvent(string) instead, and strings cannot bind to the long parameter of the four-argument
    /// overload, so here the joined text becomes the category.
    /// </summary>
    public static void LogEvent(params string[] words)
    {
        LogEvent(InfoBuilder(words), Application.loadedLevelName, string.Empty, 0);
    }
    public static void LogEvent(string eventCategory)
    {
        LogEvent(eventCategory, Application.loadedLevelName, string.Empty, 0);
    }
    /// <summary>
    /// Looks up the GoogleAnalyticsV4 instance on each call; when none exists the event is dropped
    /// and only an error is logged.
    /// </summary>
    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        if (GoogleAnalyticsV4.getInstance() != null)
        {
            GoogleAnalyticsV4.getInstance().LogEvent(eventCategory, eventAction, eventLabel, value);
        }
        else
        {
            Debug.LogError("Null Google Analytics Instance");
        }

    }
    /// <summary>
    /// Joins the non-empty words with single spaces, skipping null or empty ones. A space is added
    /// by position, not by whether a later word follows, so an empty last word leaves a trailing
    /// space: ("Unlock", "Map", "") gives "Unlock Map ", while ("Unlock", "", "Map") gives "Unlock
    /// Map".
    /// </summary>
    public static string InfoBuilder(params string[] words)
    {
        string Info_Space = " ";

        StringBuilder builder = new StringBuilder();

        for (int i = 0; i < words.Length; i++)
        {
            if (!string.IsNullOrEmpty(words[i]))
            {
                builder.Append(words[i]);
                if (i != words.Length - 1)
                {
                    builder.Append(Info_Space);
                }
            }
        }
        return builder.ToString();
    }
}
