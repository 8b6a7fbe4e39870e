using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    //
    // Summary:
    //     Interface for loading an ad.
    public interface INativeExpressAdClient
    {
        // 
        // Summary:
        //     Called when Creative load event occurs
        event EventHandler<EventArgs> OnAdLoaded;
        // 
        // Summary:
        //     Called when error event occurs with information about the error.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        // 
        // Summary:
        //     Called when Creative opening full screen experience
        event EventHandler<EventArgs> OnAdOpening;
        // 
        // Summary:
        //     Called when Creative close full screen experience
        event EventHandler<EventArgs> OnAdClosed;
        // 
        // Summary:
        //     Called when ad is clicked and is about to takes over the screen
        event EventHandler<EventArgs> OnAdLeavingApplication;
        //
        // Summary:
        //     Creates a native express ad view
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);
        //
        // Summary:
        //     Creates a native express ad view
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);
        //
        // Summary:
        //     Loads the ad.
        //
        // Parameters:
        //   request:
        //     details about the ad to request
        void LoadAd(AdRequest request);
        //
        // Summary:
        //     Shows the native express view
        void ShowNativeExpressAdView();
        //
        // Summary:
        //     Hides the native express view
        void HideNativeExpressAdView();
        //
        // Summary:
        //     Destroys the native express view
        void DestroyNativeExpressAdView();
    }
}
