/*
 * Acts as a persistent singleton that brokers ads, in-app purchases and outbound links for the
 * game. Awake keeps one instance alive across scenes, loads the saved ad switches from
 * PlayerPrefs, hooks the Unibiller purchase and restore events, and makes sure the ad, billing and
 * promo managers exist. Each frame it decides whether the promo banner should stand in for the
 * IronSourceAdsManagers banner, tying a banner lock to one registered special object. Purchases
 * and rewarded ads report back to the SDKComponent passed in last. A purchase can switch all ads
 * off for good, and interstitial requests can fall back between network and house ads depending on
 * which is ready.
 */
using System;
using DG.Tweening;
using PromotSystem;
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Lets Instance() create a manager at most once per run. It is cleared as soon as an instance
    /// is found or built, so after that instance is gone Instance() returns null rather than
    /// building another.
    /// </summary>
    private static bool firstInit = true;


    /// <summary>
    /// Set by Awake or by Instance(). While it is set, any other SDKManager that wakes destroys
    /// itself.
    /// </summary>
    private static SDKManager instance;
    /// <summary>
    /// Default used by the one-argument ShowInterstitialAds: when true, the requested interstitial
    /// type may be swapped for one that is ready.
    /// </summary>
    public bool showHouseAdWhileNoInterstitialAds = false;

    /// <summary>
    /// Receives BuySucceeded for the purchase begun by the latest BillItem call; each new call
    /// overwrites it.
    /// </summary>
    private SDKComponent purchaseResultMessTarget;

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset. Naming the object
    /// after the type matches the name that Instance() gives to the objects it creates.
    /// </summary>
    public void Reset()
    {
        this.gameObject.name = typeof(SDKManager).ToString();
    }

#region IDs




    /// <summary>
    /// Used by GoToPublisherPage, OpenTwitter and OpenFacebook. appInfos below supplies the rating
    /// page and market URL when the promo flags carry no game_url.
    /// </summary>
    public PublisherInfos publisherInfos;
    public AppInfos appInfos;

    /// <summary>
    /// Receives OnRewardAdCompleted for the latest WatchRewardAd call and is replaced on each call.
    /// </summary>
    private SDKComponent rewardResultMessTarget;
    /// <summary>
    /// When true, CheckAdState turns every ad switch off and hides the banner once the total
    /// purchase count is above zero.
    /// </summary>
    public bool alwayCloseAllAdsAfterPurchaseSuccess = true;

    /// <summary>
    /// These values are only defaults. InitAd replaces each switch with its PlayerPrefs value and
    /// falls back to the default when the key is absent; the Close/Open methods below write the
    /// keys.
    /// </summary>
    public bool isAdmobBannerOpen = true;
    public bool isAdmobInterstitialOpen = true;
    public bool isHouseadOpen = true;

    /// <summary>
    /// Backing field for canRestoreFlag, loaded from PlayerPrefs by InitCanRestoreFlag.
    /// </summary>
    private bool _canRestore = false;

#endregion

	void Awake()
	{
        // A second manager brought in by a scene load destroys itself before its own
        // initialisation runs. Event hooks and PlayerPrefs reads therefore happen only for the
        // instance that is kept.
        if(instance != null && instance != this)
        {
            DestroyImmediate(gameObject);
            return;
        }
		instance = this;
        DontDestroyOnLoad(this.gameObject);

        // InitAd runs first so the switches hold their saved values before anything reads them;
        // CheckAdState, invoked from Start, may then turn them off.
        InitAd();
		InitGoogleAnalytics();
		InitBill();
        CheckRequireItems();
	}

    void Start()
    {
        // Runs CheckAdState 0.5 s after Start. Invoke looks the method up by its name string, so
        // renaming CheckAdState stops this call without any compile error.
        Invoke("CheckAdState", 0.5f);
    }

    /// <summary>
    /// GameObject of the SDKBannerAdComponent registered with a promo option other than NONE, or
    /// null when none is registered. Only the latest registration is kept.
    /// </summary>
    GameObject specialPromotBannerOptionBanenr;

    void Update()
    {    
        // Re-evaluated every frame, so the promo banner follows changes in readiness and in the
        // banner lock without any callbacks.
        CheckPromotBannerState(specialPromotBannerOptionBanenr);
    }

    /// <summary>
    /// Shows the promo banner when the banner switch is on, the network side wants a banner, and
    /// either that banner is still loading or a special item is set, the promo banner is ready and
    /// the lock is free or held by that item. A free lock is taken in that case. If the promo
    /// banner is not ready, the item's lock is released. In every case not shown, a promo banner on
    /// screen is hidden.
    /// </summary>
    private static void CheckPromotBannerState(GameObject specialitem)
    {
        bool showPromotBanner = false;

        if (SDKManager.Instance().isAdmobBannerOpen && IronSourceAdsManagers.IsWantShowShowBanner())
        {

            //1.check first
            if (IronSourceAdsManagers.IsWaitingLoadingBanner())
            {
                showPromotBanner = true;
            }
            else
            {
                if (specialitem != null)
                {
                    //2.check Promot banner state
                    if (PromotSystemManagers.Instance().IsPromotBannerReady())
                    {
                        bool hasLock = IronSourceAdsManagers.HasLockByItems();
                        // Passes when the lock is free or already held by this item; a lock held
                        // by another item keeps the promo banner off.
                        if (!hasLock || (hasLock && IronSourceAdsManagers.IsWaitingBySpecialItem(specialitem)))
                        {
                            // LockBanner also hides the promo banner, so the show step below
                            // decides afresh in this same call.
                            if (!hasLock)
                                LockBanner(specialitem);

                            showPromotBanner = true;
                        }
                    }
                    else
                    {
                        UnLockBanner(specialitem);
                    }
                }
            }
        }

        if (showPromotBanner)
        {
            // Copies the network banner's last position and size into the promo options. A false
            // result means they changed, and the promo banner is shown again to apply them.
            bool sameAsPromot = CheckBannerOptions(IronSourceAdsManagers.preBannerPosition, IronSourceAdsManagers.preBannerSize, ref PromotSystemManagers.preBannerShowOptions);

            // Shows the banner when its options changed or it is not already showing, so an
            // unchanged banner that is already showing is not shown again every frame.
            if ((!sameAsPromot || (sameAsPromot && !PromotSystemManagers.IsInShowingBanner())) && PromotSystemManagers.Instance().IsPromotBannerReady())
            {
                PromotSystemManagers.Instance().ShowBannerAd();
            }
        }
        else
        {
            if (PromotSystemManagers.IsInShowingBanner())
            {
                PromotSystemManagers.Instance().HideBannerAd();
            }
        }
    }

    /// <summary>
    /// Overwrites promotBannerOption in place to match the given position and size, and returns
    /// true only when neither differed. Any position other than TOP maps to BOTTOM. For example, a
    /// network position of BOTTOM against a stored TOP sets BOTTOM and returns false.
    /// </summary>
    private static bool CheckBannerOptions(IronSourceBannerPosition ironSourceBannnerPosition, PromotBannerType ironSourceBannerSize, ref PromotBannerShowOptions promotBannerOption)
    {
        bool optionNoChange = true;

        PromotBannerPosition position = (ironSourceBannnerPosition == IronSourceBannerPosition.TOP) ? PromotBannerPosition.TOP : PromotBannerPosition.BOTTOM;
        if (promotBannerOption.Position != position)
        {
            promotBannerOption.Position = position;
            optionNoChange = false;
        }

        PromotBannerType promotBannerSIzeType =  ironSourceBannerSize;
        if (promotBannerOption.Size != promotBannerSIzeType)
        {
            promotBannerOption.Size = promotBannerSIzeType;
            optionNoChange = false;
        }
       
        return optionNoChange;
    }

    /// <summary>
    /// Called 0.5 s after Start and again from OnBuy after each purchase. The switch-off is saved
    /// to PlayerPrefs, so it holds on later runs even before this check repeats.
    /// </summary>
    void CheckAdState()
    {
        Debug.Log("Check Ad State : " + alwayCloseAllAdsAfterPurchaseSuccess + " --> " + Time.time);
        // TotalPurchaseCount sums every item type, so one consumable purchase also removes ads.
        if (alwayCloseAllAdsAfterPurchaseSuccess && TotalPurchaseCount() > 0)
        {
            CloseAdMobeBannerAllTheTime();
            CloseAdMobeInterstitialAllTheTime();
            CloseHouseAdAllTheTime();
            HideBannerAd();
        }
    }

	void InitGoogleAnalytics()
	{

    }

	void InitBill()
	{
        // OnBuy and onTransactionsRestoredEvent are the entry points for billing results reported
        // by Unibiller.
        Unibiller.onPurchaseCompleteEvent += OnBuy;
        Unibiller.onTransactionsRestoredEvent += onTransactionsRestoredEvent;
        // Loads the saved restore flag before any purchase request, because CheckRestoreItem
        // depends on it.
        InitCanRestoreFlag();
	}

	/// <summary>
	/// Starts a purchase for id and remembers target for the success callback. An already owned
	/// non-consumable, when restore checks apply, skips the store and is reported as bought at once
	/// through OnBuy.
	/// </summary>
	public void BillItem(SDKComponent target, string id)
	{
        purchaseResultMessTarget = target;

        bool errorFlag = CheckRestoreItem(id, null);

        if (errorFlag)
        {
            OnBuy();
        }
        else
        {
            Unibiller.initiatePurchase(id,  string.Empty);
        }
        
    }

    /// <summary>
    /// Returns true only when restore checks are active (after a successful restore, or in the
    /// editor) and id names a non-consumable with a purchase count above zero. An unknown id
    /// returns false. For example, a non-consumable bought once gives true, while a consumable
    /// bought five times gives false. On true, restoreAction, if given, receives the id.
    /// </summary>
    public bool CheckRestoreItem(string id, Action<string> restoreAction = null)
    {
        bool errorFlag = false;

        
        if (canRestoreFlag || Application.isEditor)
        {
            PurchasableItem purchableiTem = Unibiller.GetPurchasableItemById(id);
            if (purchableiTem != null && purchableiTem.PurchaseType == PurchaseType.NonConsumable && Unibiller.GetPurchaseCount(purchableiTem) > 0)
            {
                Debug.LogError(string.Format("{0} has purchse before. receipt:{1} --> canRestoreFlag:{2} --> Time {3}", id, purchableiTem.receipt, canRestoreFlag, Time.realtimeSinceStartup));
                errorFlag = true;
            }
        }

        if(errorFlag && restoreAction != null)
        {
            restoreAction(id);
        }
        return errorFlag;
    }

    /// <summary>
    /// Runs on Unibiller's purchase event and on BillItem's already-owned path. It re-checks the ad
    /// switches, notifies the latest BillItem target, and 0.5 s later, through DOTween's
    /// DelayedCall, asks every SDKComponent to refresh.
    /// </summary>
    public void OnBuy()
	{
        CheckAdState();
        if (purchaseResultMessTarget != null)
        {
            purchaseResultMessTarget.BuySucceeded();
        }
        else
        {
            Debug.LogError("Null Error purchaseResultMessTarget" + Time.time);
        }
        DOVirtual.DelayedCall(0.5f, () =>
        {

            FreashSDKComponents();
        });

	}

    /// <summary>
    /// The setter writes PlayerPrefs only when the value changes, so the flag survives restarts. In
    /// this class it is only ever set to true, by a successful restore.
    /// </summary>
    public bool canRestoreFlag
    {
        get
        {
            return _canRestore;
        }
        private set
        {
            if (_canRestore != value)
            {
                _canRestore = value;
                PlayerPrefs.SetInt("CanRestorePurchaseItem", _canRestore ? 1 : 0);
            }
        }
    }

    /// <summary>
    /// Writes the backing field directly, skipping the setter so nothing is saved back on load. A
    /// missing key reads as 0, which means false.
    /// </summary>
    public void InitCanRestoreFlag()
    {
        _canRestore = PlayerPrefs.GetInt("CanRestorePurchaseItem", 0) == 1 ? true : false  ;
    }

    /// <summary>
    /// Sums GetPurchaseCount over every purchasable item and logs a per-item breakdown. For
    /// example, two items bought 1 and 3 times give 4; an empty catalogue gives 0.
    /// </summary>
    public int TotalPurchaseCount()
    {
        PurchasableItem[] allPurchseItems = Unibiller.AllPurchasableItems;
        int result = 0;
        int count = 0;
        string str = string.Empty;
        for (int i = 0; i < allPurchseItems.Length; i++)
        {
            count = Unibiller.GetPurchaseCount(allPurchseItems[i]);
            result += count;

            str += "id : " + allPurchseItems[i].Id + ", Count : " + count + " \n";
        }
        str = "Total Purchase Count : " + result + "\n" + str;
        Debug.Log(str);
        return result;
    }

    public void RestoreTransactions()
    {
        // The outcome arrives later through onTransactionsRestoredEvent.
        Unibiller.restoreTransactions();
    }

    /// <summary>
    /// A successful restore enables the checks in CheckRestoreItem and shows a tip to the player. A
    /// failed restore is only logged and leaves the flag as it was.
    /// </summary>
    public void onTransactionsRestoredEvent(bool result)
    {
        if (result)
        {
            canRestoreFlag = result;
            MessageBox.ShowTip("Restore Purchase success!", "OK", null);
            Debug.Log("Can Be Restore items");
        }
        else
        {
            Debug.Log("Restore Transactions Fail");
        }
    }

    public bool IsInterstitialAdReady()
    {
        return IronSourceAdsManagers.IsInterstitialAdReady();
    }

    public bool IsInterstitialHouseAdReady()
    {
        return PromotSystemManagers.Instance().IsPromotInterstitialReady();
    }

    public bool IsFullScreenInterstitialHouseAdReady()
    {
        return PromotSystemManagers.Instance().IsPromotFullScreenInterstitialReady();
    }

    public bool IsBannerAdReady()
    {
        return IronSourceAdsManagers.IsBannerAdReady();
    }

    public bool IsBannerAdReady(BannerShowOptions options)
    {
        return IronSourceAdsManagers.IsBannerAdReady(options);
    }

    public bool IsRewardAdReady()
    {
        return IronSourceAdsManagers.IsRewardAdReady();
    }

    /// <summary>
    /// Touches the ad and promo singletons so both exist, and creates the Unibill prefab from
    /// Resources when billing is not initialised and no UnibillDemo object is present.
    /// </summary>
    public void CheckRequireItems()
    {
        //force to init ad manager
        IronSourceAdsManagers.Instance();

        if (!Unibiller.Initialised)
        {
            if (FindObjectOfType<UnibillDemo>() == null)
            {
                GameObject.Instantiate(Resources.Load("Unibill"));
            }
        }
        PromotSystemManagers.Instance();

        // Creates a new AppVersionAction object on every call; Awake is the only caller in this
        // class.
        new GameObject(typeof(AppVersionAction).Name).AddComponent<AppVersionAction>();
    }

    /// <summary>
    /// Loads each switch, with 1 for on and 0 for off. The current field value serves as the
    /// fallback, so a key that was never saved keeps the inspector default, and any stored value
    /// other than 0 reads as on.
    /// </summary>
    private void InitAd()
    {
        isAdmobBannerOpen = PlayerPrefs.GetInt("IsBannerOpen", isAdmobBannerOpen ?  1 : 0) == 0 ? false : true;
        isAdmobInterstitialOpen = PlayerPrefs.GetInt("IsInterstitialOpen", isAdmobInterstitialOpen ? 1 : 0) == 0 ? false : true;
        isHouseadOpen = PlayerPrefs.GetInt("IsHouseAdOpen", isHouseadOpen ? 1 : 0) == 0 ? false : true;
    }

    /// <summary>
    /// This method and the five below it write the switch to PlayerPrefs and to the field together,
    /// and InitAd reads it back on the next run. Closing the banner switch does not hide a banner
    /// already on screen, which is why CheckAdState also calls HideBannerAd.
    /// </summary>
    public void CloseAdMobeBannerAllTheTime()
    {
        PlayerPrefs.SetInt("IsBannerOpen", 0);
        Debug.Log(this.GetType().ToString() + " - CloseAdMobeBannerAllTheTime() Fired");
        isAdmobBannerOpen = false;
    }

    public void OpenAdMobeBannerAllTheTime()
    {
        PlayerPrefs.SetInt("IsBannerOpen", 1);
        Debug.Log(this.GetType().ToString() + " - OpenAdMobeBannerAllTheTime() Fired");
        isAdmobBannerOpen = true;
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        PlayerPrefs.SetInt("IsInterstitialOpen", 0);
        Debug.Log(this.GetType().ToString() + " - CloseAdMobeInterstitialAllTheTime() Fired");
        isAdmobInterstitialOpen = false;
    }

    public void OpenAdMobeInterstitialAllTheTime()
    {
        PlayerPrefs.SetInt("IsInterstitialOpen", 1);
        Debug.Log(this.GetType().ToString() + " - OpenAdMobeInterstitialAllTheTime() Fired");
        isAdmobInterstitialOpen = true;
    }

    public void CloseHouseAdAllTheTime()
    {
        PlayerPrefs.SetInt("IsHouseAdOpen", 0);
        Debug.Log(this.GetType().ToString() + " - CloseHouseAdAllTheTime() Fired");
        isHouseadOpen = false;
    }

    public void OpenHouseAdAllTheTime()
    {
        PlayerPrefs.SetInt("IsHouseAdOpen", 1);
        Debug.Log(this.GetType().ToString() + " - OpenHouseAdAllTheTime() Fired");
        isHouseadOpen = true;
    }

    /// <summary>
    /// Calls FreashData on each SDKComponent returned by FindObjectsOfType, which by default skips
    /// inactive objects.
    /// </summary>
    public void FreashSDKComponents()
    {
        SDKComponent[] comps = FindObjectsOfType<SDKComponent>();
        foreach (SDKComponent item in comps)
        {
            item.FreashData();
        }

    }


    public enum InterstitialAdsType
    {
        InterstitialHouseAd,
        InterstitialAd, 
        FullScreenInterstitialHouseAd
    }

    public void ShowInterstitialAds(InterstitialAdsType  adType)
    {
        // Passes showHouseAdWhileNoInterstitialAds as the flag that decides whether to swap to a
        // ready type.
        ShowInterstitialAds(adType, this.showHouseAdWhileNoInterstitialAds);
    }

    /// <summary>
    /// When the interstitial switch is off, nothing is shown, including house ads. House ads also
    /// need the house-ad switch on and the promo system to be enabled.
    /// </summary>
    public void ShowInterstitialAds(InterstitialAdsType adType, bool autoDetectAdStateAndChangeType)
    {
        Debug.Log(string.Format("ShowInterstitialAds : {0} --> ad type :{1}, interstital Ad State: {2}, autoDetectAdStateAndChangeType:{3}, --> Time : {4}", isAdmobInterstitialOpen.ToString(), adType.ToString(), IsInterstitialAdReady(), autoDetectAdStateAndChangeType,  Time.time));
        if (isAdmobInterstitialOpen)
        {
            if (autoDetectAdStateAndChangeType)
            {
                // The swap happens before dispatch, so a swapped-in house ad is still gated by the
                // house-ad switch and enablePromot below.
                adType = DetectTargetAdType(adType);
            }

            if (adType == InterstitialAdsType.InterstitialAd)
            {
                IronSourceAdsManagers.Instance().ShowInterstitialAds();
            }
            else if (adType == InterstitialAdsType.InterstitialHouseAd || adType == InterstitialAdsType.FullScreenInterstitialHouseAd )
            {
                if (isHouseadOpen && PromotSystemManagers.Instance().enablePromot)
                {
                    if (adType == InterstitialAdsType.InterstitialHouseAd)
                    {
                        PromotSystemManagers.Instance().ShowInterstitialAds();
                    }
                    else if(adType == InterstitialAdsType.FullScreenInterstitialHouseAd)
                    {
                        PromotSystemManagers.Instance().ShowFullScreenInterstitialAds();
                    }
                }
            }
        }

    }

    /// <summary>
    /// Keeps the requested type when it is ready. Otherwise it falls back to the first ready
    /// alternative in a fixed order: network, then house, then full-screen; house, then
    /// full-screen, then network; full-screen, then house, then network. If nothing is ready, the
    /// request stays unchanged. A house result may then switch to the other house format when that
    /// format is ready.
    /// </summary>
    private InterstitialAdsType DetectTargetAdType(InterstitialAdsType sourceAdType)
    {

        InterstitialAdsType targetAdType = sourceAdType;

        bool isInterstitialAdReady = IsInterstitialAdReady();
        bool isInterstitialHouseAdReady = IsInterstitialHouseAdReady();
        bool isFullScreenAdReady = IsFullScreenInterstitialHouseAdReady();

        if (sourceAdType == InterstitialAdsType.InterstitialAd && !isInterstitialAdReady)
        {
            if (isInterstitialHouseAdReady)
            {
                targetAdType = InterstitialAdsType.InterstitialHouseAd;
            }
            else if (isFullScreenAdReady)
            {
                targetAdType = InterstitialAdsType.FullScreenInterstitialHouseAd;
            }
        }
        else if (sourceAdType == InterstitialAdsType.InterstitialHouseAd && !isInterstitialHouseAdReady)
        {
            if (isFullScreenAdReady)
            {
                targetAdType = InterstitialAdsType.FullScreenInterstitialHouseAd;
            }
            else if (isInterstitialAdReady)
            {
                targetAdType = InterstitialAdsType.InterstitialAd;
            }
        }
        else if (sourceAdType == InterstitialAdsType.FullScreenInterstitialHouseAd && !isFullScreenAdReady)
        {
            if (isInterstitialHouseAdReady)
            {
                targetAdType = InterstitialAdsType.InterstitialHouseAd;
            }
            else if (isInterstitialAdReady)
            {
                targetAdType = InterstitialAdsType.InterstitialAd;
            }
        }


        if (targetAdType == InterstitialAdsType.FullScreenInterstitialHouseAd || targetAdType == InterstitialAdsType.InterstitialHouseAd)
        {
            // Integer Range excludes its upper bound, so rate runs from 0 to 99 and rate <= 50
            // holds for 51 of the 100 values.
            int rate = UnityEngine.Random.Range(0, 100);
            if (rate <= 50)
            {
                // This also applies when the requested house type was itself ready. For example, a
                // ready InterstitialHouseAd turns into FullScreenInterstitialHouseAd 51 times in
                // 100 if that format is ready too.
                if (targetAdType == InterstitialAdsType.FullScreenInterstitialHouseAd && isInterstitialHouseAdReady)
                {
                    targetAdType = InterstitialAdsType.InterstitialHouseAd;
                }
                else if (targetAdType == InterstitialAdsType.InterstitialHouseAd && isFullScreenAdReady)
                {
                    targetAdType = InterstitialAdsType.FullScreenInterstitialHouseAd;
                }
            }
        }
        Debug.Log(string.Format("DetectTargetAdType: Ad State {0}, {1}, {2}, SourceType{3}, TargetType {4} -- -> Time : {5}" ,isInterstitialAdReady, isInterstitialHouseAdReady, isFullScreenAdReady, sourceAdType, targetAdType, Time.time));
        return targetAdType;
    }

    public static bool GetPreLoadInterstitialAdsInfo(ref Sprite sprite, ref string link)
    {
        // The ref arguments receive the promo system's preloaded sprite and link.
        return PromotSystemManagers.Instance().GetPreLoadInterstitialAdsInfo(ref sprite, ref link);
    }

    /// <summary>
    /// Registers the component's object as the special promo item only when its option is not NONE,
    /// replacing any earlier registration.
    /// </summary>
    public void AddSpecialPromotBannerOptionComponent(SDKBannerAdComponent target)
    {
        Debug.Log(string.Format("AddSpecialPromotBannerOption {0} --> Pre Special{1} --> Time {2}", target.promotBannerOption, specialPromotBannerOptionBanenr != null ? specialPromotBannerOptionBanenr.gameObject.name : " null", Time.time));
        if (target.promotBannerOption != SDKBannerAdComponent.PromotBannerOption.NONE)
        {
            specialPromotBannerOptionBanenr = target.gameObject;
        }
    }
    /// <summary>
    /// Acts only when target is the currently registered object; its banner lock is released before
    /// the registration is cleared.
    /// </summary>
    public void RemoveSpecialPromotBannerOptionComponent(SDKBannerAdComponent target)
    {
        Debug.Log(string.Format("RemoveSpecialPromotBannerOption {0} --> Pre Special{1} --> Time {2}", target.promotBannerOption, specialPromotBannerOptionBanenr != null ? specialPromotBannerOptionBanenr.gameObject.name : " null" , Time.time));
        
        if (specialPromotBannerOptionBanenr != null &&  specialPromotBannerOptionBanenr == target.gameObject)
        {
            UnLockBanner(specialPromotBannerOptionBanenr);
            specialPromotBannerOptionBanenr = null;
        }
    }

    /// <summary>
    /// Does nothing while the banner switch is off; hide is passed through to the ad manager.
    /// </summary>
    public void LoadBannerAd(BannerShowOptions options, bool hide = false)
    {
        Debug.Log(string.Format("LoadBannerAd : {0} --> Hide : {1} --> Time :{2}", isAdmobBannerOpen, hide,Time.time));
        if (isAdmobBannerOpen)
        {
            IronSourceAdsManagers.Instance().LoadBanner(options, hide);
        }
    }

    public void ShowBannerAd(BannerShowOptions options = null)
    {
        Debug.Log("ShowBanner : " + isAdmobBannerOpen + "--> Time :" + Time.time);
        if (isAdmobBannerOpen)
        {
            IronSourceAdsManagers.Instance().ShowBannerAd(options);
        }
    }
    /// <summary>
    /// Not gated by the banner switch, so CheckAdState can still hide the banner after turning the
    /// switch off.
    /// </summary>
    public void HideBannerAd()
    {
        Debug.Log("HideBannerAd : --> Time :" + Time.time);

        if (IronSourceAdsManagers.Instance() != null)
        {
            IronSourceAdsManagers.Instance().HideBannerAd();
        }
        
    }
    public void DestroyBannerAd()
    {
        Debug.Log("DestroyBannerAd : --> Time :" + Time.time);

        IronSourceAdsManagers.Instance().DestroyBannerAd();
    }
    /// <summary>
    /// CheckPromotBannerState calls this when it takes a free lock for the special item.
    /// </summary>
    public static void LockBanner(GameObject item)
    {
        IronSourceAdsManagers.LockBanner(item);

        PromotSystemManagers.Instance().HideBannerAd();
    }
    public static void UnLockBanner(GameObject item)
    {
        IronSourceAdsManagers.UnLockBanner(item);
    }

    /// <summary>
    /// A second call before completion sends the reward callback to the newer target.
    /// </summary>
    public void WatchRewardAd(SDKComponent target)
    {
        rewardResultMessTarget = target;
        IronSourceAdsManagers.Instance().ShowRewardAd(WatchRewardAdComplete);
    }

    public void WatchRewardAdComplete()
    {
        if(rewardResultMessTarget != null)
        {
            rewardResultMessTarget.OnRewardAdCompleted();
        }
        else
        {
            Debug.LogError("Null Error rewardResultMessTarget" + Time.time);
        }
    }

    /// <summary>
    /// Returns the cached manager, or searches the scenes when none is cached. If none exists and
    /// none has been created yet, it instantiates the SDKManager prefab from Resources, or else a
    /// bare GameObject with the component. Once an instance has been found or made, later calls
    /// never create one.
    /// </summary>
    public static SDKManager Instance()
    {
        if (instance == null)
        {
            instance = FindObjectOfType<SDKManager>();
            if (instance != null)
            {
                firstInit = false;
            }
        }
        if (instance == null && firstInit)
        {

            firstInit = false;

            SDKManager managerFromRes = Resources.Load<SDKManager>(typeof(SDKManager).ToString());
            if (managerFromRes != null)
            {
                // Awake runs during Instantiate or AddComponent and already sets instance to the
                // same object, which runs the full initialisation.
                instance = Instantiate(managerFromRes);
            }
            else
            {
                GameObject managerObj = new GameObject();
                managerObj.AddComponent<SDKManager>();
                instance = managerObj.GetComponent<SDKManager>();
            }
            // Without this, a prefab clone would be named "SDKManager(Clone)".
            instance.name = typeof(SDKManager).Name;
            return instance;

        }
        return instance;
    }

    public void OpenMoreGames(bool publisherPageFlag, string keyWrod = "")
    {
        AnalyticsEvent.LogEvent(keyWrod + " Click OpenMoreGames  Button --> Publish Page ? " + publisherPageFlag );
        // Goes to the publisher page when asked to, or whenever the promo system is disabled;
        // otherwise it opens the promo game list.
        if (publisherPageFlag || !PromotSystemManagers.Instance().enablePromot)
        {
            GoToPublisherPage();
        }
        else
        {
            OpenGameList();
        }
    }

    public void OpenGameList()
    {
        Debug.Log("OpenGameList");
        if (PromotSystemManagers.Instance().enablePromot)
        {
            PromotSystemManagers.Instance().OpenPromotMoreGames(false);
        }
    }

    private void GoToPublisherPage()
    {
        // Prefers the promo system's publisher view when it has an account_url and is enabled, and
        // otherwise uses publisherInfos.
        if (!string.IsNullOrEmpty(PromotSystemManagers.Instance().promotFlag.account_url) && PromotSystemManagers.Instance().enablePromot)
        {
            PromotSystemManagers.Instance().OpenPromotMoreGames(true);
        }
        else
        {
            publisherInfos.GoToPublisherPage();
        }
    }

    public void OpenTwitter()
    {
        AnalyticsEvent.LogEvent("OpenTwitterWebsite");
        publisherInfos.OpenTwitterWebsite();
    }

    public void OpenFacebook()
    {
        AnalyticsEvent.LogEvent("OpenFacebookWebsite");
        publisherInfos.OpenFacebookWebsite();
    }

    public void ShowGameRatePage()
    {
        AnalyticsEvent.LogEvent("ShowGameRatePage");
        // A non-empty game_url from the promo flags takes precedence over appInfos, as it does in
        // GetGameMarketUrl below.
        if (!string.IsNullOrEmpty(PromotSystemManagers.Instance().promotFlag.game_url))
        {
            PromotSystemManagers.Instance().OpenGameMarketPage();
        }
        else
        {
            appInfos.ShowGameRatePage();
        }
    }

    public string GetGameMarketUrl()
    {
        if (!string.IsNullOrEmpty(PromotSystemManagers.Instance().promotFlag.game_url))
        {
            return PromotSystemManagers.Instance().promotFlag.game_url;
        }

        return appInfos.GetGameMarketUrl();
    }

    public bool IsRatemeDisabled()
    {
        return appInfos.IsRatemeDisabled;
    }

    public void ResetRateme()
    {
        appInfos.ResetRateme();
    }
}
