using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    //
    // Summary:
    //     Interface for loading an interstitial ad
    public interface IInterstitialClient
    {    
        // 
        // Summary:
        //     Occurs when Creative has loaded and is ready to display
        event EventHandler<EventArgs> OnAdLoaded;
        // 
        // Summary:
        //     Occurs when error event occurred
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        // 
        // Summary:
        //     Occurs when Creative opens to full screen
        event EventHandler<EventArgs> OnAdOpening;
        // 
        // Summary:
        //     Occurs when Creative has closed
        event EventHandler<EventArgs> OnAdClosed;
        // 
        // Summary:
        //     This method is invoked when an ad click has taken the user out of the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;
        // 
        // Summary:
        //     Creates an interstitial object with specified adUnitId
        void CreateInterstitialAd(string adUnitId);
        //
        // Summary:
        //     Requests a new interstitial ad
        //
        // Parameters:
        //   request:
        //     Request details for the ad to be loaded
        void LoadAd(AdRequest request);
        //
        // Summary:
        //     Determines if the Interstitial is ready to be shown
        //
        // Returns:
        //     true when the interstitial is loaded, otherwise it returns false
        bool IsLoaded();
        //
        // Summary:
        //     Shows the interstitial ad
        void ShowInterstitial();
        //
        // Summary:
        //     Destroys the interstitial ad
        void DestroyInterstitial();
    }
}
