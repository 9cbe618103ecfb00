/*
 * Shows an in-house interstitial panel that promotes another game, using an image and a link that
 * SDKManager preloads. The static Show reaches the scene instance, which switches its ready and
 * not-ready item groups, shows the panel and logs through the inherited AnalyticsEvent helpers.
 * When nothing is preloaded it can open the more-games page instead. CloseNewGamesPanel hides the
 * panel and runs the caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class InterstitalHouseAdPanel : AnalyticsEvent
{
    /// <summary>
    /// Set in Awake, so Show uses whichever panel woke last.
    /// </summary>
    static InterstitalHouseAdPanel instance;

    void Awake()
    {
        instance = this;
    }
    public GameObject itemRoot;
    public Image newGamePanelImage;
    public Sprite newGamePanelImageSprite;
    public string newGamePanelGameLink = string.Empty;
    public List<GameObject> newGameReadyItems = new List<GameObject>();
    public List<GameObject> newGameNoReadyItems = new List<GameObject>();
    public Action onCloseCallback;
    public bool setNativeSize = true;
    /// <summary>
    /// Cleared by the first TogglePanel call, so a Show that runs between Awake and Start is not
    /// undone when Start hides the panel.
    /// </summary>
    bool initHide = true;

    void Start()
    {
        if (initHide)
        {
            TogglePanel(false);
        }
    }
    public static void Show(string analyticsKeyWord = "" , Action actionAfterClose = null, bool showMoreGamesWhileNoReady = true ,bool showPublisherPage = false)
    {

        if (instance == null)
        {
            Debug.LogError("Null InterstitalHouseAdPanel" + Time.time);
            return;
        }
        // An empty keyword keeps the keyword set earlier.
        if (!string.IsNullOrEmpty(analyticsKeyWord))
        {
            instance.analyticsKeyWord = analyticsKeyWord;
        }
        instance.ShowNewGamesPanel(actionAfterClose, showMoreGamesWhileNoReady, showPublisherPage);
    }

    void TogglePanel(bool flag)
    {
        initHide = false;
        ToggleOjectActive(itemRoot, flag);
    }
    void ShowNewGamesPanel(Action actionAfterClose ,bool showMoreGamesWhileNoReady = true ,bool showPublisherPage = false)
    {
        onCloseCallback = actionAfterClose;
        // Fills the sprite and link fields by reference; the returned bool says whether a
        // preloaded ad is available.
        bool ready = SDKManager.GetPreLoadInterstitialAdsInfo(ref newGamePanelImageSprite, ref newGamePanelGameLink);
        
        if (ready)
        {
            
            newGamePanelImage.sprite = newGamePanelImageSprite;
            if (setNativeSize)
            {
                newGamePanelImage.SetNativeSize();
            }
        }
        else
        {
            // In this branch the panel stays hidden and the callback just stored is not run here.
            if (showMoreGamesWhileNoReady)
            {
                MoreGameButton.OpenMoreGames(showPublisherPage , analyticsKeyWord);
                return;
            }
        }


        ToggleOjectActive(newGameReadyItems, ready);
        ToggleOjectActive(newGameNoReadyItems, !ready);
        TogglePanel(true);

        
        AnalyticsEvent.CheckLogEvent(sendAnalyticsEvnet, () =>
        {
            // The pieces are concatenated with no separators: keyword "Menu", ready true and link
            // "L" give "Menuready:TrueGameLink:L", logged as "HouseAdNewsPanel
            // Menuready:TrueGameLink:L Clicked".
            AnalyticsEvent.LogItemClickEvent(_houseAdNewsPanel, analyticsKeyWord + "ready:" + ready + "GameLink:" + newGamePanelGameLink);
        });
        
    }

    public void OnClickNewGame()
    {
        AnalyticsEvent.CheckLogEvent(sendAnalyticsEvnet, () =>
        {
            AnalyticsEvent.LogItemClickEvent(_houseAdNewsPanel, analyticsKeyWord + "_OnClickNewGame:" + newGamePanelGameLink);
        });

        if (!string.IsNullOrEmpty(newGamePanelGameLink))
        {
            Debug.Log("New Game Panel Game Link :(" + newGamePanelGameLink + ") --> Time " + Time.time);
            Application.OpenURL(newGamePanelGameLink);            
        }
        else
        {
            Debug.Log("New Game Panel Game Link : is empty . Should not have this event --> Time " + Time.time);
        }
    }

    /// <summary>
    /// onCloseCallback is not cleared, so closing again runs it again until the next Show replaces
    /// it.
    /// </summary>
    public void CloseNewGamesPanel()
    {
        TogglePanel(false);
        if (onCloseCallback != null)
        {
            onCloseCallback.Invoke();
        }
    }

    public static void ToggleOjectActive(List<GameObject> list, bool flag)
    {
        if (list == null)
            return;
        for (int i = 0; i < list.Count; i++)
        {
            ToggleOjectActive(list[i], flag);
        }
    }

    /// <summary>
    /// Skips null objects and calls SetActive only when the state actually changes.
    /// </summary>
    public static void ToggleOjectActive(GameObject obj, bool flag)
    {
        if (obj != null)
        {
            if (obj.activeSelf != flag)
            {
                obj.SetActive(flag);
            }
        }
        
    }
}
