// Stand-in for the Google Mobile Ads plug-in's types (namespace GoogleMobileAds.Api) that the interfaces in
// src/GoogleMobileAds/Common name. Nothing in the code calls one, and ad services are not rebuilt.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize { }

    public enum AdPosition { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
