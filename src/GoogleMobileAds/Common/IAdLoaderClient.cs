using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client interface for making AdLoader requests and handling Native custom template
    /// callbacks.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Called when an custom native ad received an ad.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads an ad request with the specified ad request.
        /// </summary>
        /// <param name="request">Represents an ad request</param>
        void LoadAd(AdRequest request);
    }

    /// <summary>
    /// Client interface for calling NativeTemplate methods.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the identifier of the custom native template corresponding to the ad.
        /// </summary>
        /// <returns>string</returns>
        string GetTemplateId();

        /// <summary>
        /// Gets the image corresponding to the specified key.
        /// </summary>
        /// <returns>The image byte array.</returns>
        /// <param name="key">Key.</param>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns the names of the assets available in this custom native ad.
        /// </summary>
        /// <returns>The available asset names.</returns>
        System.Collections.Generic.List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text corresponding to the specified key.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>
        string GetText(String key);

        /// <summary>
        /// Performs the click.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression.
        /// </summary>
        void RecordImpression();
    }
}
