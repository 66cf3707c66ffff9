/*
 * Wraps Google Mobile Ads interstitial and banner ads behind the BaseModule interface. Init
 * creates the interstitial and subscribes to its loaded, failed and closed events. Load then
 * requests an ad, IsReady reports whether one has loaded, and Show displays it. A failed load is
 * reported to ADInfo.Instance as AD.admob, and closing an ad calls ADInfo.Instance.LoadNext.
 * Banners are handled separately: an InitBanner overload creates a bottom banner, and
 * RequestBanner, ShowBanner and HideBanner act on it.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;

public class ModuleAdmob : BaseModule
{
    private BannerView bannerView;
    private InterstitialAd interstitial;

    public override void Init()
    {
        // Init must run before Load, IsReady or Show, because all three use the interstitial
        // created here.
        InitInterstitial();
    }

    public override void Load()
    {
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);

        LogManager.Instance.AddLog("AdMob : Load");
    }

    public override bool IsReady()
    {
        return interstitial.IsLoaded();
    }

    public override void Show()
    {
        interstitial.Show();
        LogManager.Instance.AddLog("AdMob : Show");
    }

    public void InitInterstitial()
    {
        interstitial = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");

        interstitial.OnAdLoaded += HandleAdLoaded;
        interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
        interstitial.OnAdClosed += HandleAdClosed;

        LogManager.Instance.AddLog("AdMob : Init Interstitial");
    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        LogManager.Instance.AddLog("AdMob : Load Succeeded");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        ADInfo.Instance.LoadFailed(AD.admob);
        LogManager.Instance.AddLog("AdMob : Load Failed");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        LogManager.Instance.AddLog("AdMob : Load Init");

        // Closing an ad does not reload here; ADInfo decides what loads next.
        ADInfo.Instance.LoadNext();
    }

    public override void Clear()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        if (interstitial != null)
        {
            interstitial.Destroy();
        }
    }

    public void InitBanner()
    {
        bannerView = new BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.SmartBanner, AdPosition.Bottom);
        // The banner is created hidden, so ShowBanner is needed to display it.
        bannerView.Hide();
    }

    public void InitBanner(int width, int height)
    {
        AdSize adSize = new AdSize(width, height);
        bannerView = new BannerView("ca-app-pub-0000000000000000/0000000000", adSize, AdPosition.Bottom);
        bannerView.Hide();
    }

    public void RequestBanner()
    {
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }
}
