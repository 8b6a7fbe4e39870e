namespace GoogleMobileAds.Common
{
    // 
    // Summary:
    //     Interface that defines methods implemented by the platform specific MobileAds classes.
    public interface IMobileAdsClient
    {
        // 
        // Summary:
        //     Initializes the platform specific MobileAds plugin with the app ID provided in
        //     appId.
        //
        // Parameters:
        //   appId:
        //     The app ID associated with this app.
        void Initialize(string appId);
    }
}
