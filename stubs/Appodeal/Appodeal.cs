// Stand-in for the Appodeal ad network (AppodealAds.Unity.Api.Appodeal and the listener
// interfaces of AppodealAds.Unity.Common). After initialize an ad of each initialised type
// counts as loaded; showing a rewarded video runs the listener's shown, finished and closed
// callbacks in that order, an interstitial its shown and closed ones.
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IBannerAdListener
    {
        void onBannerLoaded();
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded();
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }

    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}

namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int BANNER_BOTTOM = 8;
        public const int REWARDED_VIDEO = 128;

        static int loaded;
        static IInterstitialAdListener interstitialListener;
        static IRewardedVideoAdListener videoListener;

        /// <summary>
        /// Ads count as loaded as soon as initialize runs; Appodeal loads them over the network
        /// afterwards.
        /// </summary>
        public static void initialize(string appKey, int adTypes) { loaded |= adTypes; }
        public static void disableNetwork(string network) { }
        public static void setInterstitialCallbacks(IInterstitialAdListener listener) { interstitialListener = listener; }
        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { videoListener = listener; }
        public static bool isLoaded(int adTypes) { return (loaded & adTypes) == adTypes; }

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes)) return false;
            Debug.Log("ads: show " + adTypes);
            if (adTypes == REWARDED_VIDEO && videoListener != null)
            {
                videoListener.onRewardedVideoShown();
                // The callbacks run at once inside show, and the reward is always 1 of "reward";
                // Appodeal calls them later, with the reward set for the app.
                videoListener.onRewardedVideoFinished(1, "reward");
                videoListener.onRewardedVideoClosed();
            }
            else if (adTypes == INTERSTITIAL && interstitialListener != null)
            {
                interstitialListener.onInterstitialShown();
                interstitialListener.onInterstitialClosed();
            }
            return true;
        }
    }
}
