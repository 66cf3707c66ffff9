/// <summary>
/// The Vungle network through its Android plugin, using only the inherited plugin calls.
/// </summary>
public class ModuleVungle : ModulePlugin
{
    const string PluginClass = "com.example.plugin.VungleAd";

    public override void Init()
    {
        InitPlugin("Vungle", PluginClass, "YOUR_VUNGLE_APP_ID");
    }
}
