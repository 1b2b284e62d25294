// Stand-in for the AdMob Unity plugin (namespace admob), just the parts the game calls.
// Not the real plugin; no ad server and no ads: loading makes an ad "ready" at once, and showing
// or removing one only prints a line on the host console.
using UnityEngine;

namespace admob
{
    public class Admob
    {
        public delegate void AdmobEventHandler(string eventName, string msg);

        private static Admob instance;
        private bool interstitialReady, rewardedVideoReady;

        // Plain fields, as in the plugin: the game combines delegates into them itself.
        public AdmobEventHandler bannerEventHandler;
        public AdmobEventHandler interstitialEventHandler;
        public AdmobEventHandler rewardedVideoEventHandler;
        public AdmobEventHandler nativeBannerEventHandler;

        public static Admob Instance() { return instance ?? (instance = new Admob()); }

        public static void Reset() { instance = null; } // tests: fresh state, no handlers

        public void initAdmob(string bannerId, string fullId) { }
        public void setGender(AdmobGender gender) { }
        public void setKeywords(string[] keywords) { }

        /// <summary>
        /// Fires onAdLoaded inside this call, before it returns; the plugin loads over the network
        /// and raises onAdLoaded or onAdFailedToLoad later.
        /// </summary>
        public void loadInterstitial()
        {
            interstitialReady = true;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
        }

        public bool isInterstitialReady() { return interstitialReady; }

        public void showInterstitial()
        {
            if (!interstitialReady) return;
            interstitialReady = false;
            Host.Print("ad shown: interstitial");
        }

        /// <summary>
        /// The id is ignored here; the plugin loads the rewarded ad for that unit id.
        /// </summary>
        public void loadRewardedVideo(string id)
        {
            rewardedVideoReady = true;
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
        }

        public bool isRewardedVideoReady() { return rewardedVideoReady; }

        public void showRewardedVideo()
        {
            if (!rewardedVideoReady) return;
            rewardedVideoReady = false;
            Host.Print("ad shown: rewarded video");
        }

        public void showBannerRelative(AdSize size, int position, int marginY, string instanceName)
        {
            Host.Print("ad shown: banner " + instanceName);
        }

        public void removeBanner(string instanceName) { Host.Print("ad removed: " + instanceName); }

        public void showNativeBannerRelative(AdSize size, int position, int marginY, string adUnitId, string instanceName)
        {
            Host.Print("ad shown: native banner " + instanceName);
        }

        public void removeNativeBanner(string instanceName) { Host.Print("ad removed: " + instanceName); }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
    }

    public static class AdPosition
    {
        public const int ABSOLUTE = 0, TOP_LEFT = 1, TOP_CENTER = 2, TOP_RIGHT = 3,
            MIDDLE_LEFT = 4, MIDDLE_CENTER = 5, MIDDLE_RIGHT = 6,
            BOTTOM_LEFT = 7, BOTTOM_CENTER = 8, BOTTOM_RIGHT = 9;
    }

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
        public const string onAdFailedToLoad = "onAdFailedToLoad";
        public const string onAdOpened = "onAdOpened";
        public const string onAdClosed = "onAdClosed";
    }

    public enum AdmobGender { UNKNOWN, MALE, FEMALE }
}
