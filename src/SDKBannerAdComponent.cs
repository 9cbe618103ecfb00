using UnityEngine;

/// <summary>
/// Loads and shows a banner with its ShowOption while enabled, and closes it when disabled. A
/// promotBannerOption other than NONE makes this object the special item whose slot a ready promo
/// banner takes (see SDKManager.CheckPromotBannerState).
/// </summary>
public class SDKBannerAdComponent : SDKComponent
{
    public enum PromotBannerOption
    {
        NONE,
        PROMOT_FIRST
    }

    public PromotBannerOption promotBannerOption = PromotBannerOption.NONE;
    public BannerShowOptions ShowOption = new BannerShowOptions();

    void OnEnable()
    {
        LoadBannerAd();
    }

    void OnDisable()
    {
        CloseBanner();
    }

    public void LoadBannerAd()
    {
        SDKManager manager = SDKManager.Instance();
        if (manager == null)
        {
            return;
        }
        manager.AddSpecialPromotBannerOptionComponent(this);
        manager.LoadBannerAd(ShowOption);
    }

    public void CloseBanner()
    {
        SDKManager manager = SDKManager.Instance();
        if (manager == null)
        {
            return;
        }
        manager.RemoveSpecialPromotBannerOptionComponent(this);
        manager.HideBannerAd();
    }
}
