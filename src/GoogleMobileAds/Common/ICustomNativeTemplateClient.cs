using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // 
    // Summary:
    //     Client for accessing assets of the associated CustomNativeTemplateAd.
    public interface ICustomNativeTemplateClient
    {
        // 
        // Summary:
        //     Gets the template identifier that has been associated with the CustomNativeTemplateAd.
        //
        // Returns:
        //     The template identifier that has been associated with the CustomNativeTemplateAd.
        string GetTemplateId();
        //
        // Summary:
        //     This method returns the binary asset's image byte-array given the asset name.
        //
        // Parameters:
        //   key:
        //     The name of the asset.
        //
        // Returns:
        //     The image byte-array.
        byte[] GetImageByteArray(string key);
        //
        // Summary:
        //     This method gets all the available asset names.
        //
        // Returns:
        //     The set of available assets names.
        List<string> GetAvailableAssetNames();
        //
        // Summary:
        //     This method gets the text asset for the associated CustomNativeAd.
        //
        // Parameters:
        //   key:
        //     The name of the asset.
        //
        // Returns:
        //     The string asset.
        string GetText(string key);
        //
        // Summary:
        //     This method is called when the publisher would like the Google AdMob SDK to
        //     handle a click on the asset.
        //
        // Parameters:
        //   assetName:
        //     The name of the asset.
        void PerformClick(string assetName);
        //
        // Summary:
        //     This method is called when the publisher would like the Google AdMob SDK to
        //     handle an impression.
        void RecordImpression();
    }
}
