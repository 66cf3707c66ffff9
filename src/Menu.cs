/*
 * Public button handlers, each forwarding one click to a singleton: ADInfo for banner, video,
 * notice and exit ads, MyGoogle for sign-in, leaderboards and achievements, and UModule for
 * promotions and toasts. The class keeps no state of its own, so the handlers can be wired and
 * clicked in any order.
 */
using UnityEngine;

public class Menu : MonoBehaviour {


	public void BtnNotice() {
		ADInfo.Instance.ShowNotice ();
	}

	public void BtnPromition() {
		UModule.instance.ShowPromtion ();
		
	}

	public void BtnLogin() {
		MyGoogle.Instance.StartLogin();
	}
	public void BtnLogout() {
		MyGoogle.Instance.LogOut();
	}
	
	public void BtnLeaderboard() {
		// Opens the leaderboard and then asks MyGoogle for the user's score, both within the same
		// click.
		MyGoogle.Instance.OpenLeaderBoard ("YOUR_LEADERBOARD_ID");
		MyGoogle.Instance.GetUserScore ();
	}


	public void BtnAchievment() {
		MyGoogle.Instance.ShowAchievements();
	}
	
	public void BtnAchReport() {
		// Reports a progress value of 0, while BtnAchIncrease steps the same achievement by 1.
		MyGoogle.Instance.AchievementReportProgress ("YOUR_ACHIEVEMENT_ID", 0);
	}
	
	public void BtnAchIncrease() {
		MyGoogle.Instance.AchievementIncrement ("YOUR_ACHIEVEMENT_ID", 1);
	}
	
	public void BtnUserStats() {
	}


	public void BtnAdMob() {
		ADInfo.Instance.ShowOrLoadByName (AD.admob);
	}
	
	public void BtnInMobi() {
		ADInfo.Instance.ShowOrLoadByName (AD.inmobi);
	}
	
	public void BtnCauly() {
		ADInfo.Instance.ShowOrLoadByName (AD.cauly);
	}
	
	public void BtnTnk() {
		ADInfo.Instance.ShowOrLoadByName (AD.tnk);
	}

	public void BtnUnity() {
		ADInfo.Instance.ShowVideoByName (ADV.unity);
	}

	public void BtnVungle() {
		ADInfo.Instance.ShowVideoByName (ADV.vungle);
	}

	public void BtnTnkMovie() {
		// Shows the tnk video only when the plugin reports one available for "video_1"; otherwise
		// this click only requests a load.
		if(TnkAd.Plugin.Instance.hasVideoAd("video_1"))
			ADInfo.Instance.ShowVideoByName (ADV.tnk);
		else 
			ADInfo.Instance.LoadVideoByName (ADV.tnk);
	}

	
	public void BtnAD() {
		// Unlike the by-name handlers above, leaves the choice of network to ADInfo.
		ADInfo.Instance.Show ();
	}
	public void BtnVideo() {
		ADInfo.Instance.ShowVideo ();
	}

	
	public void BtnCaulyExit() {
		ADInfo.Instance.ShowExit ();
	}

	
	public void BtnToast() {
		UModule.instance.ShowToast ("Toast Test");
	}
}
