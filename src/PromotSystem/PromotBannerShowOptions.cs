using System;

namespace PromotSystem
{
    /// <summary>
    /// Where and at what size the promo banner shows.
    /// </summary>
    [Serializable]
    public class PromotBannerShowOptions
    {
        public PromotBannerPosition Position = PromotBannerPosition.BOTTOM;
        public PromotBannerType Size = PromotBannerType.BANNER;
    }
}
