using System;
using PromotSystem;

/// <summary>
/// Size and position of a network banner. Fields, so callers can pass them by ref.
/// </summary>
[Serializable]
public class BannerShowOptions
{
    public PromotBannerType Size = PromotBannerType.BANNER;
    public IronSourceBannerPosition Position = IronSourceBannerPosition.BOTTOM;
}
