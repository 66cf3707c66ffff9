/*
 * Checks how ADInfo orders, rotates and shows full-screen and video ads, and how its notice and
 * exit dialogs behave. Each test builds a fresh ADInfo through Host.NewAdInfo, then reads private
 * fields by reflection and the Android calls recorded in AndroidJavaObject.calls. Before acting, a
 * test notes the current call count and passes it to Host.Calls, so it checks only its own calls.
 * InterstitialAd.shown is shared across tests, so it is compared with a value taken at the start.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdTests
{
    /// <summary>
    /// Host.Start is empty; calling it runs Host's static constructor, which builds the shared
    /// scene objects before any test body.
    /// </summary>
    public AdTests()
    {
        Host.Start();
    }

    /// <summary>
    /// Joins the private listAd and listAdVideo lists as "full / video", so one string checks the
    /// order of both lists.
    /// </summary>
    static string Lists(ADInfo _ad)
    {
        return string.Join(" ", (List<AD>)Host.Get(_ad, "listAd")) + " / " + string.Join(" ", (List<ADV>)Host.Get(_ad, "listAdVideo"));
    }

    /// <summary>
    /// Writes _adSettings as the ad settings file under a new temp directory and returns that root,
    /// ready to pass to Host.NewAdInfo.
    /// </summary>
    static string Server(string _adSettings)
    {
        string root = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(root + "/settings.example/ad");
        File.WriteAllText(root + "/settings.example/ad/100", _adSettings);
        return root;
    }

    /// <summary>
    /// Host.NewAdInfo replaces TnkAd.Plugin.Instance, so Tnk.shown starts from zero in each test
    /// and is compared with absolute counts.
    /// </summary>
    static TnkAd.Plugin Tnk
    {
        get { return TnkAd.Plugin.Instance; }
    }

    [Fact]
    public void AdSettingsSetTheOrderAndFrequency()
    {
        ADInfo ad = Host.NewAdInfo(Host.settings);
        Assert.Equal("admob cauly tnk inmobi / tnk unity vungle", Lists(ad));
        Assert.Equal(3, ad.miFrequency);

        // Content that does not parse and a missing root both give the same default order, with
        // tnk last in each list.
        Assert.Equal("admob cauly inmobi tnk / unity vungle tnk", Lists(Host.NewAdInfo(Server("no settings"))));
        Assert.Equal("admob cauly inmobi tnk / unity vungle tnk", Lists(Host.NewAdInfo("/nonexistent")));
        // These slot values keep the full-screen list in default order and reduce the video list
        // to one entry; a frequency of 0 in the file still leaves miFrequency at 2.
        ad = Host.NewAdInfo(Server("{시작}{전면슬롯0}9{/전면슬롯0}{영상슬롯0}5{/영상슬롯0}{전면빈도}0{/전면빈도}{/시작}"));
        Assert.Equal("admob cauly inmobi tnk / vungle", Lists(ad));
        Assert.Equal(2, ad.miFrequency);
    }

    [Fact]
    public void FullScreenAdsRotate()
    {
        ADInfo ad = Host.NewAdInfo(Host.settings);
        // NewAdInfo has already loaded the first ad (admob), so this Show displays it.
        int shown = InterstitialAd.shown, from = AndroidJavaObject.calls.Count;
        ad.Show();
        Assert.Equal(shown + 1, InterstitialAd.shown);
        // Showing moves idxFullAd to 1 and makes a single load, for the Cauly plugin class next in
        // the list.
        Assert.Equal(1, Host.Get(ad, "idxFullAd"));
        Assert.Equal("com.example.plugin.CaulyAd", Host.Calls("load", from).Single()[0]);
        ad.Show();
        Assert.Equal(2, Host.Get(ad, "idxFullAd"));
        Assert.True(ad.IsReadyByName(AD.tnk));
        // After tnk is shown, the index is back at 0 and admob is ready again.
        ad.LoadNext();
        ad.Show();
        Assert.Equal(1, Tnk.shown);
        Assert.Equal(0, Host.Get(ad, "idxFullAd"));
        Assert.True(ad.IsReadyByName(AD.admob));

        // With tnk set to fail, the admob and Cauly load failures move the index on, and it ends
        // at 3.
        Tnk.noFill = true;
        ad.LoadFailed(AD.admob);
        ad.LoadFailedByCauly("");
        Assert.Equal(3, Host.Get(ad, "idxFullAd"));
        // A Cauly init callback puts the index back to 0.
        ad.LoadInitByCauly("");
        Assert.Equal(0, Host.Get(ad, "idxFullAd"));

        Tnk.noFill = false;
        // Over these calls, tnk and admob each show once more, and inmobi gets a load call.
        ad.ShowOrLoadByName(AD.tnk);
        ad.ShowOrLoadByName(AD.tnk);
        ad.ShowOrLoadByName(AD.admob);
        ad.ShowOrLoadByName(AD.inmobi);
        ad.ShowOrLoadByName(AD.cauly);
        Assert.Equal(2, Tnk.shown);
        Assert.Equal(shown + 2, InterstitialAd.shown);
        Assert.Contains("com.example.plugin.InMobiAd", Host.Calls("load", from).Select(c => c[0]));
    }

    [Fact]
    public void VideoAdsShowTheReadyOne()
    {
        ADInfo ad = Host.NewAdInfo(Host.settings);
        int from = AndroidJavaObject.calls.Count;
        // Once the tnk video is shown, no video is ready; the next ShowVideo makes two loads
        // instead of showing.
        ad.LoadVideoByName(ADV.tnk);
        ad.ShowVideo();
        Assert.Equal(1, Tnk.shown);
        Assert.False(ad.IsReadyVideo());
        ad.ShowVideo();
        Assert.Equal(2, Host.Calls("load", from).Count);
        Assert.True(ad.IsReadyVideo());
        Assert.True(ad.IsReadyVideoByZone(4));
        ad.ShowVideo();
        Assert.Equal(2, Tnk.shown);
        // Showing by zone sends a single "show" call to the UnityAd class, with the zone number as
        // its argument.
        ad.ShowVideoByZone(3);
        Assert.Equal(new object[] { "com.example.plugin.UnityAd", "show", 3 }, Host.Calls("show", from).Single());
    }

    [Fact]
    public void PopClearShowsAnAdEveryFrequencyPlays()
    {
        Host.NewAdInfo(Host.settings);
        GameObject popup = new GameObject("PopClear");
        // Kept inactive so only BtnMain runs here.
        popup.SetActive(false);
        PopClear pop = popup.AddComponent<PopClear>();
        int shown = InterstitialAd.shown;
        // With miFrequency 3 from the shipped settings, a play count of 4 shows no ad and 6 shows
        // one.
        DataManager.miPlayCount = 4;
        pop.BtnMain();
        Assert.Equal(shown, InterstitialAd.shown);
        DataManager.miPlayCount = 6;
        pop.BtnMain();
        Assert.Equal(shown + 1, InterstitialAd.shown);
    }

    [Fact]
    public void NoticeShowsItsDialog()
    {
        ADInfo ad = Host.NewAdInfo(Host.settings);
        int from = AndroidJavaObject.calls.Count;
        Assert.True(ad.ShowNotice());
        // In each recorded call, index 2 holds the text and index 3 the click listener.
        Assert.Equal("Notice", Host.Calls("setTitle", from).Single()[2]);
        object[] positive = Host.Calls("setPositiveButton", from).Single();
        Assert.Equal("Open", positive[2]);
        Host.Click(positive[3]);
        Assert.Equal("https://settings.example/news", Application.openedURLs.Last());
        Host.Click(Host.Calls("setNegativeButton", from).Single()[3]);
        Assert.Equal("market://details?id=YOUR_APP_ID", Application.openedURLs.Last());
        Assert.Single(Host.Calls("show", from));

        // One button gives only a negative "Close" button; zero buttons, version 102 or a cleared
        // mbShowNotice each make ShowNotice return false.
        Host.Set(ad, "miBtnCount", 1);
        from = AndroidJavaObject.calls.Count;
        Assert.True(ad.ShowNotice());
        Assert.Empty(Host.Calls("setPositiveButton", from));
        Assert.Equal("Close", Host.Calls("setNegativeButton", from).Single()[2]);
        Host.Set(ad, "miBtnCount", 0);
        Assert.False(ad.ShowNotice());
        Host.Set(ad, "miBtnCount", 2);
        Host.Set(ad, "miVersion", 102);
        Assert.False(ad.ShowNotice());
        Host.Set(ad, "miVersion", 0);
        Host.Set(ad, "mbShowNotice", false);
        Assert.False(ad.ShowNotice());
    }

    [Fact]
    public void ExitDialogsQuitOrGoToMain()
    {
        ADInfo ad = Host.NewAdInfo(Host.settings);
        int from = AndroidJavaObject.calls.Count;
        SceneManager.requestedScene = null;
        ad.ShowExitToMain();
        // dialog[2] is the confirming listener and dialog[3] the other one; clicking dialog[3]
        // leaves the scene request untouched.
        object[] dialog = Host.Calls("showExitToMain", from).Single();
        Host.Click(dialog[3]);
        Assert.Null(SceneManager.requestedScene);
        Host.Click(dialog[2]);
        Assert.Equal("Main", SceneManager.requestedScene);

        Application.quitRequested = false;
        ad.ShowExit();
        dialog = Host.Calls("showExit", from).Single();
        Host.Click(dialog[3]);
        Assert.False(Application.quitRequested);
        Host.Click(dialog[2]);
        Assert.True(Application.quitRequested);
        // Quitting also tears down ads: four destroy calls, one finish, and admob is no longer
        // ready.
        Assert.False(ad.IsReadyByName(AD.admob));
        Assert.Equal(4, Host.Calls("destroy", from).Count);
        Assert.Single(Host.Calls("finish", from));
    }

    [Fact]
    public void AdmobInterstitialAndBanner()
    {
        ADInfo ad = Host.NewAdInfo(Host.settings);
        ModuleAdmob admob = new ModuleAdmob();
        admob.Clear();
        admob.Init();
        admob.Load();
        Assert.True(admob.IsReady());
        admob.Show();
        Assert.False(admob.IsReady());
        // The module advances the shared ADInfo's idxFullAd on show and on a no-fill load.
        Assert.Equal(1, Host.Get(ad, "idxFullAd"));
        InterstitialAd.noFill = true;
        admob.Load();
        InterstitialAd.noFill = false;
        Assert.False(admob.IsReady());
        Assert.Equal(2, Host.Get(ad, "idxFullAd"));

        admob.InitBanner();
        BannerView banner = (BannerView)Host.Get(admob, "bannerView");
        Assert.Same(AdSize.SmartBanner, banner.size);
        Assert.False(banner.visible);
        admob.RequestBanner();
        admob.ShowBanner();
        Assert.True(banner.loaded && banner.visible);
        admob.HideBanner();
        Assert.False(banner.visible);
        // InitBanner with a size replaces bannerView, so the field is read again; the Clear below
        // is checked against this second banner.
        admob.InitBanner(320, 50);
        banner = (BannerView)Host.Get(admob, "bannerView");
        Assert.Equal(new[] { 320, 50 }, new[] { banner.size.width, banner.size.height });
        admob.RequestBanner();
        admob.Load();
        admob.Clear();
        Assert.False(banner.loaded || admob.IsReady());
    }

    [Fact]
    public void MenuAdButtons()
    {
        ADInfo ad = Host.NewAdInfo(Host.settings);
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        int shown = InterstitialAd.shown, from = AndroidJavaObject.calls.Count;
        // The first press shows admob; the second finds it reloaded and ready.
        menu.BtnAdMob();
        menu.BtnAdMob();
        Assert.Equal(shown + 1, InterstitialAd.shown);
        Assert.True(ad.IsReadyByName(AD.admob));
        menu.BtnInMobi();
        menu.BtnCauly();
        // Three load calls in all since the start of this test.
        Assert.Equal(3, Host.Calls("load", from).Count);
        menu.BtnTnk();
        menu.BtnTnk();
        menu.BtnTnkMovie();
        menu.BtnTnkMovie();
        Assert.Equal(2, Tnk.shown);
        // BtnAD also shows tnk, bringing its count to 3.
        menu.BtnAD();
        Assert.Equal(3, Tnk.shown);
        menu.BtnUnity();
        menu.BtnVungle();
        // BtnUnity and BtnVungle each make one show call.
        Assert.Equal(2, Host.Calls("show", from).Count);
        menu.BtnVideo();
        Assert.True(Tnk.hasVideoAd("video_1"));
        menu.BtnCaulyExit();
        Assert.Single(Host.Calls("showExit", from));
        menu.BtnNotice();
        Assert.Single(Host.Calls("setTitle", from));
    }
}
