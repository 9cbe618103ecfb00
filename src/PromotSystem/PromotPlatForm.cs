using UnityEngine;

namespace PromotSystem
{
    public static class PromotPlatForm
    {
        /// <summary>
        /// Opens a store page; a Google Play web link becomes a market:// link so it opens in the
        /// store app. A link already market:// is opened as it is. An empty link opens nothing.
        /// </summary>
        public static void OpenMarketPage(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("OpenMarketPage : empty url --> Time : " + Time.time);
                return;
            }
            if (!url.StartsWith("market"))
            {
                url = url.Replace("https://play.google.com/store/apps/", "market://").Replace("http://play.google.com/store/apps/", "market://");
            }
            Application.OpenURL(url);
        }
    }
}
