/*
 * Promos are picked from the promots list by type, in turn, through one shared nextIndex, so each
 * show or preload call moves on to the next showable entry. A type is ready only when enablePromot
 * is on and at least one entry of that type has a non-empty link. Showing a banner or an
 * interstitial here only logs it; for banners it also sets the static showingBanner flag that
 * IsInShowingBanner reports. One instance is kept across scenes: Instance finds or creates it, and
 * Awake destroys any later copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PromotSystem
{
    /// <summary>
    /// The house-ad and more-games manager. The promos it can show are the ones its promots list
    /// holds (set in the inspector or by code); no promo server is called. A promo is showable
    /// when it has a link; its sprite is optional art.
    /// </summary>
    public class PromotSystemManagers : MonoBehaviour
    {
        public enum PromotAdType
        {
            Banner,
            Interstitial,
            FullScreenInterstitial
        }

        [Serializable]
        public class PromotAd
        {
            public PromotAdType type;
            public string gameName = string.Empty;
            public string link = string.Empty;
            public Sprite sprite;
        }

        /// <summary>
        /// account_url: the publisher's store page; game_url: this game's store page.
        /// </summary>
        [Serializable]
        public class PromotFlag
        {
            public string account_url = string.Empty;
            public string game_url = string.Empty;
        }

        private static PromotSystemManagers instance;

        /// <summary>
        /// Static, so it is shared by every caller; ShowBannerAd reads it only to log the position
        /// and size.
        /// </summary>
        public static PromotBannerShowOptions preBannerShowOptions = new PromotBannerShowOptions();
        /// <summary>
        /// Static, and reset in the Awake of the kept instance. ShowBannerAd sets it and
        /// HideBannerAd clears it.
        /// </summary>
        private static bool showingBanner = false;

        public bool enablePromot = false;
        public PromotFlag promotFlag = new PromotFlag();
        public List<PromotAd> promots = new List<PromotAd>();
        /// <summary>
        /// The in-game more-games list, optional; without it the more-games list is the publisher page.
        /// </summary>
        public GameObject moreGamesView;

        /// <summary>
        /// Index in promots where the next NextAd search starts. It is shared by all three types,
        /// so showing one type also moves the start point for the others.
        /// </summary>
        private int nextIndex = 0;

        public static PromotSystemManagers Instance()
        {
            if (instance == null)
            {
                // An instance already in a scene is looked for first, so that it is used before a
                // new one is made.
                instance = FindObjectOfType<PromotSystemManagers>();
            }
            if (instance == null)
            {
                // AddComponent runs Awake on the new active object, which sets instance and
                // DontDestroyOnLoad before the assignment here.
                instance = new GameObject(typeof(PromotSystemManagers).Name).AddComponent<PromotSystemManagers>();
            }
            return instance;
        }

        void Awake()
        {
            if (instance != null && instance != this)
            {
                // A later copy, such as one in a scene that is loaded again, is removed so that
                // instance stays the first one.
                DestroyImmediate(gameObject);
                return;
            }
            instance = this;
            DontDestroyOnLoad(gameObject);
            showingBanner = false;
        }

        public static bool IsInShowingBanner()
        {
            return showingBanner;
        }

        public bool InShowingPromotMoregames
        {
            // Uses activeInHierarchy, so the list counts as showing only while it and all its
            // parents are active.
            get { return moreGamesView != null && moreGamesView.activeInHierarchy; }
        }

        public bool IsPromotBannerReady()
        {
            return IsReady(PromotAdType.Banner);
        }

        public bool IsPromotInterstitialReady()
        {
            return IsReady(PromotAdType.Interstitial);
        }

        public bool IsPromotFullScreenInterstitialReady()
        {
            return IsReady(PromotAdType.FullScreenInterstitial);
        }

        public void ShowBannerAd()
        {
            PromotAd ad = NextAd(PromotAdType.Banner);
            if (ad == null)
            {
                return;
            }
            // Set only when a banner promo is found; when none is ready, the flag stays as it was.
            showingBanner = true;
            Debug.Log(string.Format("Show promot banner {0} at {1} {2} --> Time : {3}", ad.gameName, preBannerShowOptions.Position, preBannerShowOptions.Size, Time.time));
        }

        public void HideBannerAd()
        {
            showingBanner = false;
        }

        public void ShowInterstitialAds()
        {
            ShowInterstitial(PromotAdType.Interstitial);
        }

        public void ShowFullScreenInterstitialAds()
        {
            ShowInterstitial(PromotAdType.FullScreenInterstitial);
        }

        /// <summary>
        /// The next interstitial promo's sprite and link, for a panel of the game's own.
        /// </summary>
        public bool GetPreLoadInterstitialAdsInfo(ref Sprite sprite, ref string link)
        {
            PromotAd ad = NextAd(PromotAdType.Interstitial);
            if (ad == null)
            {
                // The ref arguments are left unchanged when false is returned.
                return false;
            }
            // The sprite may be null, while the link is never empty here; the cursor has already
            // moved on, just as when a promo is shown.
            sprite = ad.sprite;
            link = ad.link;
            return true;
        }

        public void OpenPromotMoreGames(bool publisherPage)
        {
            // The publisher page opens when it is asked for, or when no in-game list is set.
            if (!publisherPage && moreGamesView != null)
            {
                moreGamesView.SetActive(true);
                return;
            }
            PromotPlatForm.OpenMarketPage(promotFlag.account_url);
        }

        public void OpenGameMarketPage()
        {
            PromotPlatForm.OpenMarketPage(promotFlag.game_url);
        }

        private void ShowInterstitial(PromotAdType type)
        {
            PromotAd ad = NextAd(type);
            if (ad == null)
            {
                return;
            }
            Debug.Log(string.Format("Show promot {0} {1} ({2}) --> Time : {3}", type, ad.gameName, ad.link, Time.time));
        }

        private bool IsReady(PromotAdType type)
        {
            // False whenever enablePromot is off, even with entries present, so every show and
            // preload call then does nothing.
            return enablePromot && promots.Exists(ad => ad != null && ad.type == type && !string.IsNullOrEmpty(ad.link));
        }

        /// <summary>
        /// Takes the promos of a type in turn.
        /// </summary>
        private PromotAd NextAd(PromotAdType type)
        {
            // Checked first so that the loop runs only when a match exists; this also means
            // promots.Count is non-zero for the modulo below.
            if (!IsReady(type))
            {
                return null;
            }
            for (int i = 0; i < promots.Count; i++)
            {
                // The search starts at nextIndex and wraps around: with 4 entries and nextIndex 3,
                // i from 0 to 3 visits indices 3, 0, 1, 2.
                PromotAd ad = promots[(nextIndex + i) % promots.Count];
                if (ad != null && ad.type == type && !string.IsNullOrEmpty(ad.link))
                {
                    // The next search starts just after the entry found: a find at index 1 of 4
                    // gives nextIndex 2, and a find at index 3 gives 0.
                    nextIndex = (nextIndex + i + 1) % promots.Count;
                    return ad;
                }
            }
            return null;
        }
    }
}
