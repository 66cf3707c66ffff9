/*
 * A MonoBehaviour singleton for Android-side services. It requires NativeMgr on the same object,
 * so AddComponent adds NativeMgr first and Awake can fetch and initialise it before any toast is
 * shown. SendShare builds a plain-text send intent with a subject and a text, and starts it
 * through a chooser from Unity's current activity.
 */
using UnityEngine;

/// <summary>
/// Kept across scenes: toasts through NativeMgr, Android's share chooser and the promotion page.
/// </summary>
[RequireComponent(typeof(NativeMgr))]
public class UModule : MonoBehaviour
{
    public static UModule instance = null;

    private NativeMgr nativeMgr;

    void Awake()
    {
        // Each Awake overwrites instance, so the last UModule awakened is the one others reach.
        instance = this;
        DontDestroyOnLoad(gameObject);

        nativeMgr = GetComponent<NativeMgr>();
        nativeMgr.Init();
    }

    public void ShowToast(string _text)
    {
        nativeMgr.ShowToast(_text);
    }

    public void SendShare(string _title, string _text)
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        // Intent's setters return the intent itself, which is why the typed Call is used and its
        // result dropped.
        intent.Call<AndroidJavaObject>("setAction", "android.intent.action.SEND");
        intent.Call<AndroidJavaObject>("setType", "text/plain");
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.SUBJECT", _title);
        intent.Call<AndroidJavaObject>("putExtra", "android.intent.extra.TEXT", _text);

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // createChooser wraps the intent so the user picks the receiving app, with the title
        // reused as the chooser's heading.
        activity.Call("startActivity", intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, _title));
    }

    public void ShowPromtion()
    {
        Application.OpenURL("market://details?id=YOUR_APP_ID");
    }
}
