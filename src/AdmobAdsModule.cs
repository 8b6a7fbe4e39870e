using System;
using GoogleMobileAds.Api;
using Root;

/// <summary>
/// Full-screen (interstitial) ads through AdMob, with the placement id from the ads config.
/// </summary>
public class AdmobAdsModule
{
    private AdsConfig config;
    private InterstitialAd interstitial;

    public void Init(AdsConfig adsConfig)
    {
        config = adsConfig;
    }

    public void LoadFullAds(Action onLoaded, Action onClosed)
    {
        if (interstitial != null)
            interstitial.Destroy();

#if UNITY_IOS
        interstitial = new InterstitialAd(config.IosInterstitialID);
#else
        interstitial = new InterstitialAd(config.AndroidInterstitialID);
#endif
        interstitial.OnAdLoaded += (sender, args) => onLoaded();
        interstitial.OnAdClosed += (sender, args) => onClosed();
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public bool IsFullAdsLoaded()
    {
        return interstitial != null && interstitial.IsLoaded();
    }

    public void ShowFullAds()
    {
        interstitial.Show();
    }
}
