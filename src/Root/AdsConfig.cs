/*
 * Holds the interstitial and banner ad unit IDs for Android and iOS.
 */
using System;

namespace Root
{
    [Serializable]
    public class AdsConfig
    {
        public string AndroidInterstitialID;
        public string AndroidBannerID;
        public string IosInterstitialID;
        public string IosBannerID;
    }
}
