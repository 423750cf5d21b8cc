// Stand-in for the ads plugin's script: asks no network and shows no ad, only prints a line
// for each call so that a run shows what was asked.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public BannerView bannerView;

    public void RequestBanner()
    {
        bannerView = new BannerView();
        print("ad: banner requested");
    }

    void RequestInterstitial()
    {
        print("ad: interstitial requested");
    }

    void ShowInterstitial()
    {
        print("ad: interstitial shown");
    }
}

public class BannerView
{
    public void Show()
    {
        MonoBehaviour.print("ad: banner shown");
    }
}
