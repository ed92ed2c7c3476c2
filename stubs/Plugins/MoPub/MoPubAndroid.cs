// Headless stand-in for the MoPub ads plugin: prints each call and keeps the banner/interstitial state.
using UnityEngine;

public enum MoPubAdPlacement { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class MoPubAndroid
{
    public static string BannerAdUnit;
    public static bool BannerHidden;
    public static string InterstitialAdUnit;
    public static int InterstitialsShown;

    public static void createBanner(string adUnitId, MoPubAdPlacement position)
    {
        Debug.Log("[MoPub] createBanner " + adUnitId + " " + position);
        BannerAdUnit = adUnitId;
        BannerHidden = false;
    }

    public static void destroyBanner()
    {
        Debug.Log("[MoPub] destroyBanner");
        BannerAdUnit = null;
    }

    public static void hideBanner(bool hide)
    {
        Debug.Log("[MoPub] hideBanner " + hide);
        BannerHidden = hide;
    }

    public static void requestInterstitalAd(string adUnitId)
    {
        Debug.Log("[MoPub] requestInterstitalAd " + adUnitId);
        // The ad counts as loaded at once, with no request made, while the plugin loads it over
        // the network first.
        InterstitialAdUnit = adUnitId;
    }

    public static void showInterstitalAd()
    {
        if (InterstitialAdUnit == null)
        {
            Debug.Log("[MoPub] showInterstitalAd (none loaded)");
            return;
        }
        Debug.Log("[MoPub] showInterstitalAd " + InterstitialAdUnit);
        InterstitialsShown++;
        InterstitialAdUnit = null;
    }
}
