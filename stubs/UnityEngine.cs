// Stand-in for the Unity engine: not the engine, only the members that the game's scripts call,
// each doing the plain real thing, so the scripts run under .NET. The host builds the scenes'
// objects and runs frames with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroys a GameObject at once: its behaviours get no more frames, invokes or coroutines.
        /// </summary>
        public static void Destroy(Object _obj)
        {
            // Only behaviours whose object is _obj are removed, and at once. A component passed on
            // its own keeps running, whereas Unity destroys that component, and Unity waits until
            // the end of the frame.
            Engine.behaviours.RemoveAll(mb => mb.gameObject == _obj);
        }

        public static void DestroyImmediate(Object _obj)
        {
            Destroy(_obj);
        }

        // The host builds each scene's objects and no scene is unloaded, so every object is kept.
        public static void DontDestroyOnLoad(Object _obj)
        {
        }

        /// <summary>
        /// Copies a GameObject with its components and their field values, then awakes the copy.
        /// </summary>
        public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
        {
            GameObject original = (GameObject)_original;
            GameObject obj = new GameObject(original.name + "(Clone)");
            obj.activeSelf = original.activeSelf;
            obj.transform.localScale = original.transform.localScale;
            obj.transform.position = _position;
            obj.transform.rotation = _rotation;

            foreach (Component c in original.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                // Field values are copied as they are, so a field referring to a component of the
                // original still refers to it. Unity instead points such references at the copy's
                // own components.
                for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(copy, f.GetValue(c));
                    }
                }
                obj.Attach(copy);
            }
            obj.WakeUp();
            return obj;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string _name)
        {
            name = _name;
            transform = new Transform();
            Attach(transform);
        }

        internal void Attach(Component _c)
        {
            _c.gameObject = this;
            components.Add(_c);
            if (_c is MonoBehaviour)
            {
                Engine.behaviours.Add((MonoBehaviour)_c);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(Type _type)
        {
            foreach (RequireComponent r in _type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.type) == null)
                {
                    AddComponent(r.type);
                }
            }
            Component c = (Component)Activator.CreateInstance(_type, true);
            Attach(c);
            WakeUp();
            return c;
        }

        Component GetComponent(Type _type)
        {
            return components.FirstOrDefault(c => _type.IsInstanceOfType(c));
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        /// <summary>
        /// As in Unity, a behaviour awakes once its object is active, so an inactive object's fields can
        /// be set before Awake and OnEnable run.
        /// </summary>
        public void SetActive(bool _value)
        {
            // Deactivating sends no OnDisable here, unlike Unity.
            bool enable = _value && !activeSelf;
            activeSelf = _value;
            if (enable)
            {
                WakeUp(true);
            }
        }

        internal void WakeUp(bool _enableAll = false)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
            {
                bool fresh = activeSelf && !mb.awake;
                if (fresh)
                {
                    mb.awake = true;
                    Engine.Send(mb, "Awake");
                }
                if (fresh || _enableAll)
                {
                    Engine.Send(mb, "OnEnable");
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool awake;
        internal bool started;
        internal List<IEnumerator> coroutines = new List<IEnumerator>();
        internal List<Invocation> invokes = new List<Invocation>();

        internal class Invocation
        {
            public string method;
            public float due;
            public float repeat;
        }

        /// <summary>
        /// Runs the named method up to its first yield; the host's frames run the rest.
        /// </summary>
        public void StartCoroutine(string _methodName)
        {
            // Yielded values are never read, and each frame steps every coroutine once. A
            // WaitForSeconds or a WWW yielded therefore pauses for one frame, not for Unity's
            // wait.
            IEnumerator routine = (IEnumerator)Engine.Send(this, _methodName);
            if (routine.MoveNext())
            {
                coroutines.Add(routine);
            }
        }

        public void InvokeRepeating(string _methodName, float _time, float _repeatRate)
        {
            invokes.Add(new Invocation { method = _methodName, due = Time.time + _time, repeat = _repeatRate });
        }

        public void CancelInvoke(string _methodName)
        {
            invokes.RemoveAll(i => i.method == _methodName);
        }
    }

    /// <summary>
    /// The host's part of the engine: Frame runs one frame of every live behaviour.
    /// </summary>
    public static class Engine
    {
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static KeyCode keyDown = KeyCode.None;

        public static void Frame(float _deltaTime, KeyCode _keyDown = KeyCode.None)
        {
            Time.deltaTime = _deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            keyDown = _keyDown;

            MonoBehaviour[] live = behaviours.Where(mb => mb.awake && mb.gameObject.activeSelf).ToArray();
            foreach (MonoBehaviour mb in live.Where(mb => !mb.started))
            {
                mb.started = true;
                Send(mb, "Start");
            }
            foreach (MonoBehaviour mb in live)
            {
                Send(mb, "Update");
            }
            foreach (MonoBehaviour mb in live)
            {
                foreach (MonoBehaviour.Invocation i in mb.invokes.Where(i => i.due <= Time.time).ToArray())
                {
                    if (i.repeat > 0)
                    {
                        i.due += i.repeat;
                    }
                    else
                    {
                        mb.invokes.Remove(i);
                    }
                    Send(mb, i.method);
                }
                // A WWW reads its file when it is made, so it is done by the next step.
                mb.coroutines.RemoveAll(routine => !routine.MoveNext());
            }
            keyDown = KeyCode.None;
        }

        internal static object Send(Component _c, string _method)
        {
            MethodInfo m = _c.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // DoNotWrapExceptions lets a script's exception escape Frame and end the run, whereas
            // Unity logs it and carries on with the frame.
            return m == null ? null : m.Invoke(_c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type _type)
        {
            type = _type;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float _x, float _y)
        {
            x = _x;
            y = _y;
        }

        public static implicit operator Vector3(Vector2 _v)
        {
            return new Vector3(_v.x, _v.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float _x, float _y, float _z = 0)
        {
            x = _x;
            y = _y;
            z = _z;
        }
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1 }; }
        }

        /// <summary>
        /// Rotates about z, then x, then y, as Unity does; angles in degrees.
        /// </summary>
        public static Quaternion Euler(float _x, float _y, float _z)
        {
            double r = Math.PI / 360;
            double cx = Math.Cos(_x * r), sx = Math.Sin(_x * r);
            double cy = Math.Cos(_y * r), sy = Math.Sin(_y * r);
            double cz = Math.Cos(_z * r), sz = Math.Sin(_z * r);
            return new Quaternion
            {
                x = (float)(sx * cy * cz + cx * sy * sz),
                y = (float)(cx * sy * cz - sx * cy * sz),
                z = (float)(cx * cy * sz - sx * sy * cz),
                w = (float)(cx * cy * cz + sx * sy * sz),
            };
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static Color black
        {
            get { return new Color { a = 1 }; }
        }

        public static Color white
        {
            get { return new Color { r = 1, g = 1, b = 1, a = 1 }; }
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum KeyCode
    {
        None,
        Escape,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode _key)
        {
            return _key == Engine.keyDown;
        }
    }

    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.WriteLine(_message);
        }

        public static void LogWarning(object _message)
        {
            Console.WriteLine("Warning: " + _message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int _min, int _max)
        {
            return random.Next(_min, _max);
        }
    }

    public enum SystemLanguage
    {
        English,
        Korean,
    }

    /// <summary>
    /// Records the links opened and a request to quit, for the host to print.
    /// </summary>
    public static class Application
    {
        public static List<string> openedURLs = new List<string>();
        public static bool quitRequested;

        public static SystemLanguage systemLanguage
        {
            // Any culture other than Korean reports English, whereas Unity reports the device's
            // actual language.
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English; }
        }

        public static void OpenURL(string _url)
        {
            openedURLs.Add(_url);
        }

        public static void Quit()
        {
            quitRequested = true;
        }

        public static void LoadLevel(string _name)
        {
            SceneManagement.SceneManager.LoadScene(_name);
        }
    }

    /// <summary>
    /// Kept in a file beside the build output that Save writes and the next start reads.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        string[] pair = line.Split('=');
                        values[pair[0]] = int.Parse(pair[1]);
                    }
                }
                return values;
            }
        }

        public static int GetInt(string _key, int _defaultValue)
        {
            int value;
            return Values.TryGetValue(_key, out value) ? value : _defaultValue;
        }

        public static void SetInt(string _key, int _value)
        {
            Values[_key] = _value;
        }

        /// <summary>
        /// Values are written only here, so values set without a Save are lost at exit, unlike
        /// Unity, which also saves on quit.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// Reads Resources/ beside the build output, as Unity's Assets/Resources.
    /// </summary>
    public static class Resources
    {
        static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string _path) where T : Object
        {
            string file = Path.Combine(root, _path + ".txt");
            // Only a .txt file is found, and it always becomes a TextAsset. Asking for any other T
            // throws on the cast, whereas Unity returns null.
            return File.Exists(file) ? (T)(Object)new TextAsset { name = _path, text = File.ReadAllText(file) } : null;
        }

        public static T[] LoadAll<T>(string _path) where T : Object
        {
            // A missing folder throws DirectoryNotFoundException, whereas Unity returns an empty
            // array. Every file is turned into a Sprite, whatever T is.
            return Directory.GetFiles(Path.Combine(root, _path)).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)new Sprite { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }
    }

    public class Material
    {
        public Vector2 mainTextureOffset;
    }

    /// <summary>
    /// Renderer can be added as it is here, whereas Unity's Renderer is abstract and only its
    /// subclasses can be added.
    /// </summary>
    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Records each clip it played, for the host to print.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip _clip)
        {
            played.Add(_clip);
        }

        public void Play()
        {
            // isPlaying stays true until Stop is called, whereas Unity clears it when the clip
            // ends.
            isPlaying = true;
            played.Add(clip);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>
    /// There is no network: the URL's host and path are read as a file under the folder that the
    /// environment variable WWW_ROOT names (the settings server's stand-in).
    /// </summary>
    public class WWW
    {
        public string text = string.Empty;
        public string error;

        public WWW(string _url)
        {
            Uri uri = new Uri(_url);
            string root = Environment.GetEnvironmentVariable("WWW_ROOT");
            string file = root == null ? null : Path.Combine(root, uri.Host + uri.AbsolutePath);
            if (file != null && File.Exists(file))
            {
                text = File.ReadAllText(file);
            }
            else
            {
                error = "Cannot reach " + _url;
            }
        }
    }
}
