// Stand-in for the ad service (banners, interstitial, native ads, AppLovin): no ad is shown; each
// call writes one line to the log (standard error) naming the ad asked for.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    static void Ask(string ad)
    {
        Console.Error.WriteLine("ad asked for: " + ad);
    }

    public void ShowBannerAtTop() => Ask("banner at top");
    public void ShowBannerAtTopLeft() => Ask("banner at top left");
    public void ShowBannerAtBottom() => Ask("banner at bottom");
    public void ShowInterstitial() => Ask("interstitial");
    public void ShowAppLovin() => Ask("AppLovin");
    public void nativeaddLarge() => Ask("large native ad");
    public void Nativealargedestroy() => Ask("large native ad removed");
}
