// Plain stand-in for the ad service, which does not exist here: it only keeps whether the banner is shown.
using UnityEngine;

public static class AdController
{
    public static bool BannerShown { get; private set; }

    public static void ShowBanner()
    {
        BannerShown = true;
        Debug.Log("AdController.ShowBanner()");
    }

    public static void CloseBanner()
    {
        BannerShown = false;
        Debug.Log("AdController.CloseBanner()");
    }

    public static void UpdateBanner()
    {
        Debug.Log("AdController.UpdateBanner() shown=" + BannerShown);
    }
}
