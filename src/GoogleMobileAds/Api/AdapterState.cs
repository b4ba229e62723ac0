using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A class representing an <see cref="IAdapterStatus"/> object's mediation adapter initialization
    /// state.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("MicrosoftDesignGuidelines",
        "CA1717:Only FlagsAttribute enums should have plural names",
        Justification = "Name mirrors GMA SDK's InitializationStatus")]
    public enum AdapterState: int
    {
        /// <summary>
        /// Represents an adapter that has not completed initialization.
        /// </summary>
        NotReady,

        /// <summary>
        /// Represents an adapter that completed initialization successfully.
        /// </summary>
        Ready
    }
}
