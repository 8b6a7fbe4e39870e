using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // 
    // Summary:
    //     Interface representing an AdLoader.
    public interface IAdLoaderClient
    {
        // 
        // Summary:
        //     Called when ad failed to load with the error details.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        // 
        // Summary:
        //     Called when custom native ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // 
        // Summary:
        //     Starts loading a custom native ad specified by the provided ad request object.
        //
        // Parameters:
        //   request:
        //     Defines how and what kind of ad to request.
        void LoadAd(AdRequest request);
    }
}
