// Stand-in for Unity's UI and scene manager: only the members that the game's scripts call.
// Engine scenes are not written: LoadScene records the scene asked for and the host builds it.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = Color.white;
        public RectTransform rectTransform = new RectTransform();
    }

    public class Toggle : Component
    {
        public bool isOn;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string requestedScene;

        public static void LoadScene(string _sceneName)
        {
            requestedScene = _sceneName;
            Debug.Log("LoadScene : " + _sceneName);
        }
    }
}
