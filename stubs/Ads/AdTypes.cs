// Plain stand-ins for the ad SDK types that the interfaces in src/CyraTo and src/GoogleMobileAds
// name. No ad network is here: these only carry the names so the interfaces compile.
using System;

namespace CyraTo.Common
{
    public class EventParamsAd : EventArgs { }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
