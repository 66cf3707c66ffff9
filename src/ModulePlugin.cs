using UnityEngine;

/// <summary>
/// A network reached through its Android plugin over the bridge, as NativeMgr reaches its plugin.
/// A video network shows its video through the same calls.
/// </summary>
public class ModulePlugin : BaseModule
{
    protected AndroidJavaObject plugin = null;
    private string strName;

    protected void InitPlugin(string _name, string _pluginClass, params object[] _args)
    {
        strName = _name;
        plugin = new AndroidJavaObject(_pluginClass, _args);
        LogManager.Instance.AddLog(strName + " : Init");
    }

    public override void Load()
    {
        plugin.Call("load");
        LogManager.Instance.AddLog(strName + " : Load");
    }

    public override bool IsReady()
    {
        return plugin.Call<bool>("isReady");
    }

    public override void Show()
    {
        plugin.Call("show");
        LogManager.Instance.AddLog(strName + " : Show");
    }

    public override void Clear()
    {
        plugin.Call("destroy");
    }

    public override void LoadVideo()
    {
        Load();
    }

    public override bool IsReadyVideo()
    {
        return IsReady();
    }

    public override void ShowVideo()
    {
        Show();
    }
}
