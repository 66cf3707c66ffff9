/// <summary>
/// The Unity Ads network, reached through its Android plugin and logged as "Unity". Besides the
/// inherited calls, it checks and shows a video for a zone number passed as the plugin call's
/// argument.
/// </summary>
public class ModuleUnity : ModulePlugin
{
    const string PluginClass = "com.example.plugin.UnityAd";

    public override void Init()
    {
        InitPlugin("Unity", PluginClass, "YOUR_UNITY_GAME_ID");
    }

    public bool IsReadyByZoneId(int _zoneId)
    {
        return plugin.Call<bool>("isReady", _zoneId);
    }

    public void ShowVideoByZoneId(int _zoneId)
    {
        plugin.Call("show", _zoneId);
        LogManager.Instance.AddLog("Unity : Show Zone " + _zoneId);
    }
}
