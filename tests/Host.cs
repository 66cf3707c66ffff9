using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the objects kept across scenes once, as the example does, and helps the tests reach
/// what the device stand-in recorded.
/// </summary>
static class Host
{
    public static string settings = Path.Combine(AppContext.BaseDirectory, "settings");
    public static SoundManager sound;

    static Host()
    {
        sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.sndEffect = Enumerable.Range(0, 8).Select(i => new AudioClip { name = "effect" + i }).ToArray();
        sound.sndBgm = Enumerable.Range(0, 3).Select(i => new AudioClip { name = "bgm" + i }).ToArray();
        sound.bgmPlayer = new GameObject("BgmPlayer");
        sound.bgmPlayer.AddComponent<AudioSource>();
        new GameObject("UModule").AddComponent<UModule>();
        DataManager.Instance.LoadPref();
        NewAdInfo(settings);
    }

    public static void Start()
    {
    }

    // A fresh ADInfo with its settings read from _root, and its first full-screen ad loaded.
    public static ADInfo NewAdInfo(string _root)
    {
        ADInfo.Instance = null;
        TnkAd.Plugin.Instance = new TnkAd.Plugin();
        Environment.SetEnvironmentVariable("WWW_ROOT", _root);
        ADInfo ad = new GameObject("ADInfo").AddComponent<ADInfo>();
        Frames(3);
        return ad;
    }

    public static void Frames(int _count, KeyCode _key = KeyCode.None)
    {
        for (int i = 0; i < _count; i++)
        {
            Engine.Frame(0.25f, _key);
        }
    }

    public static Text NewText()
    {
        return new GameObject("Text").AddComponent<Text>();
    }

    public static object Get(object _obj, string _field)
    {
        return _obj.GetType().GetField(_field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_obj);
    }

    public static void Set(object _obj, string _field, object _value)
    {
        _obj.GetType().GetField(_field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_obj, _value);
    }

    // Sends a message as Unity does, to a private method.
    public static void Send(object _obj, string _method)
    {
        _obj.GetType().GetMethod(_method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_obj, null);
    }

    // The Android calls of that method since _from, each as class, method, arguments.
    public static List<object[]> Calls(string _method, int _from = 0)
    {
        return AndroidJavaObject.calls.Skip(_from).Where(c => (string)c[1] == _method).ToList();
    }

    // The device presses a dialog's button: the listener's onClick.
    public static void Click(object _listener)
    {
        _listener.GetType().GetMethod("onClick").Invoke(_listener, new object[] { null, 0 });
    }
}
