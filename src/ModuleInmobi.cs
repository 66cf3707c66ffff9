using UnityEngine;

public class ModuleInmobi : ModulePlugin
{
    const string PluginClass = "com.example.plugin.InMobiAd";

    /// <summary>
    /// The plugin's interstitial listener: a failed load and a closed ad go back to the rotation.
    /// </summary>
    private class InterstitialListener : AndroidJavaProxy
    {
        public InterstitialListener() : base("com.example.plugin.InMobiAd$Listener")
        {
        }

        public void onAdLoadFailed(string _message)
        {
            ADInfo.Instance.LoadFailed(AD.inmobi);
            LogManager.Instance.AddLog("InMobi : Load Failed");
        }

        public void onAdDismissed()
        {
            LogManager.Instance.AddLog("InMobi : Load Init");
            ADInfo.Instance.LoadNext();
        }
    }

    public override void Init()
    {
        InitPlugin("InMobi", PluginClass, "YOUR_INMOBI_PLACEMENT_ID", new InterstitialListener());
    }
}
