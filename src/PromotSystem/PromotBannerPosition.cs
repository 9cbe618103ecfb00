/*
 * The screen edge, top or bottom, at which the promo banner shows.
 */
namespace PromotSystem
{
    public enum PromotBannerPosition
    {
        TOP,
        BOTTOM
    }
}
