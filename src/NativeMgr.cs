/*
 * Schedules and cancels local notifications and shows toasts by calling Java classes through
 * AndroidJavaObject. Two static handles, one per Java class, are shared by every NativeMgr
 * instance. Each method creates the handle it needs on first use, so Init is not required first;
 * Init creates the alarm handle eagerly and then cancels existing alarms. Alarms are keyed by an
 * integer request code, which RemoveAlarm uses to cancel a single alarm.
 */
using UnityEngine;

public class NativeMgr : MonoBehaviour
{
	const string PluginClass = "kr.britevan.plugina.NotiManager";
	const string UtilClass = "kr.britevan.plugina.Util";
	const string PlusOneBtnLink = "https://play.google.com/store/apps/details?id=YOUR_APP_ID";

	/// <summary>
	/// Static, so the handle outlives any single NativeMgr instance and is reused across all of
	/// them.
	/// </summary>
	static AndroidJavaObject plugin = null;
	
	public void Init()
	{
		plugin = new AndroidJavaObject(PluginClass);
		StopAllSchedule();
	}
	
	public void StopAllSchedule()
	{
		StopAlarm();
	}
	
	private void StopAlarm()
	{
		if(plugin == null)
			plugin = new AndroidJavaObject(PluginClass);
		// Calls CancelAlarm with no arguments, whereas RemoveAlarm passes a single request code.
		plugin.CallStatic("CancelAlarm");
	}
	
	public void RemoveAlarm(int _requestCode)
	{
		if (plugin == null)
			plugin = new AndroidJavaObject (PluginClass);
		plugin.CallStatic("CancelAlarm", _requestCode);
	}
	
	// 3day notify
	public void SetAlarmThreeDays(string _msg)
	{
		System.DateTime nowTime = System.DateTime.Now;
		System.DateTime time1 = nowTime.AddDays(1);
		System.DateTime time2 = nowTime.AddDays(2);
		System.DateTime time3 = nowTime.AddDays(3);
		
		// Each delay is a whole number of seconds from now: one, two and three days give 86400,
		// 172800 and 259200.
		int alarm1 = (int)(time1  - nowTime).TotalSeconds;
		int alarm2 = (int)(time2  - nowTime).TotalSeconds;
		int alarm3 = (int)(time3  - nowTime).TotalSeconds;
		
		if(plugin == null)
			plugin = new AndroidJavaObject(PluginClass);
		// Uses request codes 0, 1 and 2, the same codes RegistAlarmWeek123 uses.
		plugin.CallStatic("StartAlarm", 0, "Brick Breaker Classic", "Brick Breaker Classic", _msg, alarm1);
		plugin.CallStatic("StartAlarm", 1, "Brick Breaker Classic", "Brick Breaker Classic", _msg, alarm2);
		plugin.CallStatic("StartAlarm", 2, "Brick Breaker Classic", "Brick Breaker Classic", _msg, alarm3);
	}
	
	public void SetAlarm(string _msg, int reqCode, int miliSec)
	{
		if(plugin == null)
			plugin = new AndroidJavaObject(PluginClass);
		// The caller picks the request code, so this alarm can later be cancelled with
		// RemoveAlarm.
		plugin.CallStatic("StartAlarm", reqCode, "Brick Breaker Classic", "Brick Breaker Classic", _msg, miliSec);
	}
	
	public void RegistAlarmWeek123()
	{
		System.DateTime nowTime = System.DateTime.Now;
		System.DateTime time1 = nowTime.AddDays(7);
		System.DateTime time2 = nowTime.AddDays(14);
		System.DateTime time3 = nowTime.AddDays(21);
		
		// Seven, fourteen and twenty-one days give 604800, 1209600 and 1814400 seconds.
		int alarm1 = (int)(time1  - nowTime).TotalSeconds;
		int alarm2 = (int)(time2  - nowTime).TotalSeconds;
		int alarm3 = (int)(time3  - nowTime).TotalSeconds;
		
		string _msg1 = string.Empty;
		string _msg2 = string.Empty;
		string _msg3 = string.Empty;
		Debug.Log ("=================================================================");
		Debug.Log ("alarm1 = " + alarm1 + " : " + _msg1);
		Debug.Log ("alarm2 = " + alarm2 + " : " + _msg2);
		Debug.Log ("alarm3 = " + alarm3 + " : " + _msg3);
		Debug.Log ("=================================================================");

		if(plugin == null)
			plugin = new AndroidJavaObject(PluginClass);
		Debug.Log("NativeMgr : RegistAlarmWeek123");
		plugin.CallStatic("StartAlarm", 0, "Brick Breaker Classic", "Brick Breaker Classic", _msg1, alarm1);
		plugin.CallStatic("StartAlarm", 1, "Brick Breaker Classic", "Brick Breaker Classic", _msg2, alarm2);
		plugin.CallStatic("StartAlarm", 2, "Brick Breaker Classic", "Brick Breaker Classic", _msg3, alarm3);
	}
	
	/// <summary>
	/// Second static handle, for the utility class, created lazily by each of the three methods
	/// below.
	/// </summary>
	static AndroidJavaObject pluginUtil;
	
	public void ShowToast(string _message)
	{
		if(pluginUtil == null)
			pluginUtil = new AndroidJavaObject (UtilClass);
		
		pluginUtil.CallStatic ("ShowToast", _message);

	}
	
	public bool ExistBackKey()
	{
		if(pluginUtil == null)
			pluginUtil = new AndroidJavaObject (UtilClass);
		// Uses an instance call that returns a bool, unlike the static calls elsewhere in the
		// class.
		return pluginUtil.Call<bool>("ExistBackKey");
	}


	public void SetPlusOneButton()
	{
		if(pluginUtil == null)
			pluginUtil = new AndroidJavaObject (UtilClass);
		// Passes the constant store-page link to the Java side, which builds the button.
		pluginUtil.CallStatic ("CreatePlusButton", PlusOneBtnLink);
	}
}
