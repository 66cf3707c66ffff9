/*
 * Drives Tnk's full-screen and video ads through the plugin's singleton, each kind under its own
 * placement name. Init subscribes to the plugin's load-failed and closed events, so it must run
 * before the first Load for a failure or a close to reach ADInfo.
 */
using TnkAd;

/// <summary>
/// Full-screen and video ads of Tnk, through its plugin.
/// </summary>
public class ModuleTnk : BaseModule
{
    const string PLACEMENT = "interstitial_1";
    const string PLACEMENT_VIDEO = "video_1";

    public override void Init()
    {
        // Handlers are added rather than replaced, so each call of Init adds another pair.
        Plugin.Instance.OnLoadFailed += HandleLoadFailed;
        Plugin.Instance.OnClosed += HandleClosed;

        LogManager.Instance.AddLog("Tnk : Init");
    }

    public override void Load()
    {
        Plugin.Instance.prepareInterstitialAd(PLACEMENT);
        LogManager.Instance.AddLog("Tnk : Load");
    }

    public override bool IsReady()
    {
        return Plugin.Instance.hasInterstitialAd(PLACEMENT);
    }

    public override void Show()
    {
        Plugin.Instance.showInterstitialAd(PLACEMENT);
        LogManager.Instance.AddLog("Tnk : Show");
    }

    /// <summary>
    /// The video has its own placement, so its readiness does not depend on the full-screen ad's.
    /// </summary>
    public override void LoadVideo()
    {
        Plugin.Instance.prepareVideoAd(PLACEMENT_VIDEO);
        LogManager.Instance.AddLog("Tnk : Load Video");
    }

    public override bool IsReadyVideo()
    {
        return Plugin.Instance.hasVideoAd(PLACEMENT_VIDEO);
    }

    public override void ShowVideo()
    {
        Plugin.Instance.showVideoAd(PLACEMENT_VIDEO);
        LogManager.Instance.AddLog("Tnk : Show Video");
    }

    // Only the full-screen ad takes part in the rotation.
    void HandleLoadFailed(string _placement)
    {
        if (_placement == PLACEMENT)
        {
            ADInfo.Instance.LoadFailed(AD.tnk);
            LogManager.Instance.AddLog("Tnk : Load Failed");
        }
    }

    /// <summary>
    /// A closed full-screen ad asks ADInfo for the next load, which keeps the rotation going after
    /// each showing.
    /// </summary>
    void HandleClosed(string _placement)
    {
        if (_placement == PLACEMENT)
        {
            LogManager.Instance.AddLog("Tnk : Load Init");
            ADInfo.Instance.LoadNext();
        }
    }
}
