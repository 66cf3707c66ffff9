using UnityEngine;

/// <summary>
/// The plugin answers through ADInfo's LoadFailedByCauly, LoadSuccessedByCauly and LoadInitByCauly,
/// sent to ADInfo's object by name.
/// </summary>
public class ModuleCauly : ModulePlugin
{
    const string PluginClass = "com.example.plugin.CaulyAd";

    public override void Init()
    {
        InitPlugin("Cauly", PluginClass, "YOUR_CAULY_APP_CODE", ADInfo.Instance.gameObject.name);
    }

    /// <summary>
    /// The exit dialog with an ad; its buttons call the listeners.
    /// </summary>
    public void ShowExit(AndroidJavaProxy _positive, AndroidJavaProxy _negative)
    {
        plugin.Call("showExit", _positive, _negative);
    }

    public void ShowExitToMain(AndroidJavaProxy _positive, AndroidJavaProxy _negative)
    {
        plugin.Call("showExitToMain", _positive, _negative);
    }
}
