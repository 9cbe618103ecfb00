namespace PromotSystem
{
    /// <summary>
    /// Banner size, shared by the promo banner and the network banner.
    /// </summary>
    public enum PromotBannerType
    {
        BANNER,
        LARGE,
        RECTANGLE,
        SMART
    }
}
