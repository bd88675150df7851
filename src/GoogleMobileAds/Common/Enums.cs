namespace GoogleMobileAds.Common
{
    using System;
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    #region Native callback interfaces
    /// <summary>
    /// Interface for the AdLoaderClient.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Raised when a LoadAd request does not produce an ad.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// The result is delivered through the events above, not as a return value.
        /// </summary>
        void LoadAd(AdRequest request);
    }

    /// <summary>
    /// Interface called by CustomNativeTemplateAd object to fetch the necessary data or perform
    /// actions.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Lists the names that the key-based getters and PerformClick accept.
        /// </summary>
        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
    #endregion
}

namespace GoogleMobileAds.Api
{
    #region Targeting enums
    /// <summary>
    /// Enum containing the supported gender values for ad MobileAds.AdRequest
    /// targeting. <para/> <b>Note: gender targeting is only available to AdMob
    /// and partners. </b>
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Values are fixed so 0 stays the unspecified default.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
    #endregion

    #region Native enums

    public enum NativeAdType
    {
        /// <summary>
        /// This is the only native type defined here.
        /// </summary>
        CustomTemplate,
    }
    #endregion
}
