/*
 * Picks and shows full-screen and video ads across several ad modules, and on Android shows a
 * downloaded notice dialog and exit dialogs. Awake keeps one instance as ADInfo.Instance, and Init
 * starts two download coroutines: one reads a tagged notice block, the other reads tagged slot
 * codes that fill listAd and listAdVideo in slot order, with default lists on any failure.
 * ReadyForAd polls until the ad settings are parsed, then Load starts the first full-screen ad.
 * Show and ShowVideo walk their lists by index, fall back to the first ready entry, and wrap the
 * index through CheckADList and CheckVideoList. Android dialog buttons come back through small
 * AndroidJavaProxy listeners that call into Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;
using System;



/// <summary>
/// Full-screen entries held in listAd; SetAdValueSlot maps slot codes 1, 2, 3 and 7 to admob,
/// cauly, inmobi and tnk.
/// </summary>
public enum AD
{
	inmobi,		// 인모비
	admob,		// 어드몹
	cauly,		// 카울리
	tnk,		// 텅크
}



/// <summary>
/// Video entries held in listAdVideo; SetAdValueSlot maps slot codes 4, 5 and 7 to unity, vungle
/// and tnk.
/// </summary>
public enum ADV
{
	unity,		// 유니티
	vungle,		// 벙글
	tnk,		// 텅크
}



public class ADInfo : MonoBehaviour
{

	/// <summary>
	/// Both slot loops read indices 0 through 9, so each parse adds at most ten entries to each
	/// list.
	/// </summary>
	private const int MAX_SLOT = 10;


	/// <summary>
	/// Java click listener for the exit dialog's positive button. The constructor argument is not
	/// stored, so the click reaches whichever object ADInfo.Instance holds.
	/// </summary>
	private class PositiveButtonListner : AndroidJavaProxy
	{	
		public PositiveButtonListner ( ADInfo adInfo ) : base ("android.content.DialogInterface$OnClickListener")
		{
		}	

		public void onClick(AndroidJavaObject obj, int value)
		{
			ADInfo.Instance.SelectPositiveExit ();
		}
	}

	/// <summary>
	/// Negative-button counterpart that routes to SelectNegativeExit.
	/// </summary>
	private class NegativeButtonListner : AndroidJavaProxy
	{	
		private AndroidDialog mDialog;

		public NegativeButtonListner ( ADInfo adInfo ) : base ("android.content.DialogInterface$OnClickListener")
		{
		}	

		public void onClick(AndroidJavaObject obj, int value)
		{
			ADInfo.Instance.SelectNegativeExit ();
		}
	}

	/// <summary>
	/// Listener pair for the return-to-main dialog; the positive one leads to loading the Main
	/// scene.
	/// </summary>
	private class PositiveButtonListner2 : AndroidJavaProxy
	{	
		public PositiveButtonListner2 ( ADInfo adInfo ) : base ("android.content.DialogInterface$OnClickListener")
		{
		}	

		public void onClick(AndroidJavaObject obj, int value)
		{
			ADInfo.Instance.SelectPositiveExit2 ();
		}
	}

	private class NegativeButtonListner2 : AndroidJavaProxy
	{	
		private AndroidDialog mDialog;

		public NegativeButtonListner2 ( ADInfo adInfo ) : base ("android.content.DialogInterface$OnClickListener")
		{
		}	

		public void onClick(AndroidJavaObject obj, int value)
		{
			ADInfo.Instance.SelectNegativeExit2 ();
		}
	}


	/// <summary>
	/// Listener pair for the notice dialog; positive opens strBtn2Link and negative goes to
	/// SelectNegativeNotice.
	/// </summary>
	private class NoticePositiveButtonListner : AndroidJavaProxy
	{	
		public NoticePositiveButtonListner ( ADInfo adInfo ) : base ("android.content.DialogInterface$OnClickListener")
		{
		}	

		public void onClick(AndroidJavaObject obj, int value)
		{
			ADInfo.Instance.SelectPositiveNotice ();
		}
	}

	private class NoticeNegativeButtonListner : AndroidJavaProxy
	{	
		public NoticeNegativeButtonListner ( ADInfo adInfo ) : base ("android.content.DialogInterface$OnClickListener")
		{
		}	

		public void onClick(AndroidJavaObject obj, int value)
		{
			ADInfo.Instance.SelectNegativeNotice ();
		}
	}





	#region Notice

	/// <summary>
	/// Text from the opening block marker through the closing one; SetNoticeInfo reads every notice
	/// field from it.
	/// </summary>
	private string 	strNotice			= string.Empty;
	/// <summary>
	/// ShowNotice shows the dialog only when this is 0 or above 102, so the default of 100 keeps it
	/// hidden.
	/// </summary>
	private int		miVersion			= 100;
	private string	strTitle			= string.Empty;
	private string	strContents			= string.Empty;
	/// <summary>
	/// 0 suppresses the dialog, 1 shows only button 1, and any other value shows both buttons.
	/// </summary>
	private int		miBtnCount			= 1;
	private string	strBtn1Name			= string.Empty;
	private string	strBtn2Name			= string.Empty;
	private string	strBtn2Link			= string.Empty;




	/// <summary>
	/// Set true on every exit of GetNoticeInfo, so GetReadyNotice reports that the download
	/// finished, not that a notice exists.
	/// </summary>
	private bool	mbParseNotice		= false;
	private bool	mbShowNotice		= false;



	IEnumerator GetNoticeInfo()
	{
		WWW www = new WWW("https://settings.example/notice/708");
		yield return www;

		// A non-null error leaves the notice hidden, but it is still marked as parsed.
		if(www.error == null)
		{
			
			// If either marker is missing, the notice is marked parsed and hidden.
			int start = www.text.IndexOf("{시작}");
			if(start == -1 || www.text.IndexOf("{/시작}", start) == -1)
			{
				mbParseNotice = true;
				mbShowNotice = false;
				yield break;
			}

			// end includes the closing marker's length. Example: opening marker at 10 and closing
			// marker at 50 gives a substring from 10 of length 40 plus that length.
			int end = www.text.IndexOf("{/시작}", start) + "{/시작}".Length;

			strNotice = www.text.Substring(start, end - start);

			SetNoticeInfo();

			mbParseNotice = true;
		}
		else
		{
			mbParseNotice = true;
			mbShowNotice = false;
		}
	}


	void SetNoticeInfo()
	{

		// A missing show tag reads as 0 and hides the notice; any nonzero number shows it.
		mbShowNotice	= (GetValueNoticeNum(strNotice, "{노출}", "{/노출}") == 0)? false : true;
		miVersion		= GetValueNoticeNum(strNotice, "{버전}", "{/버전}");
		strTitle		= GetValueNoticeStr(strNotice, "{제목}", "{/제목}");
		strContents		= GetValueNoticeStr(strNotice, "{내용}", "{/내용}");
		// A missing count tag reads as 0, which makes ShowNotice return false.
		miBtnCount		= GetValueNoticeNum(strNotice, "{버튼개수}", "{/버튼개수}");
		strBtn1Name		= GetValueNoticeStr(strNotice, "{버튼1}", "{/버튼1}");
		strBtn2Name		= GetValueNoticeStr(strNotice, "{버튼2}", "{/버튼2}");
		strBtn2Link		= GetValueNoticeStr(strNotice, "{버튼2링크}", "{/버튼2링크}");
	}

	/// <summary>
	/// Returns 0 when the opening tag is absent or the content is not a number. The closing tag is
	/// searched from the start of source, and a count of zero or less reads one character.
	/// </summary>
	int GetValueNoticeNum(string source, string open, string close)
	{
		int start	= 0;
		int end		= 0;
		int count	= 1;
		int adType	= 0;

		start = source.IndexOf(open);

		if (start == -1)
		{
			return 0;
		}
		
		start += open.Length;
		end = source.IndexOf(close);
		
		count = end - start;

		int.TryParse(source.Substring(start, (count <= 0) ? 1 : count), out adType);
		
		return adType;
	}

	/// <summary>
	/// Returns an empty string when the opening tag is absent; otherwise returns the raw text
	/// between the tags, untrimmed.
	/// </summary>
	string GetValueNoticeStr(string source, string open, string close)
	{
		int start		= 0;
		int end			= 0;
		int count		= 1;
		string message	= string.Empty;
		
		start = source.IndexOf(open);
		
		if (start == -1)
		{
			return message;
		}
		
		start	+= open.Length;
		end		= source.IndexOf(close);
		
		count = end - start;
		
		message = source.Substring(start, (count <= 0) ? 1 : count);
		
		return message;
	}




	/// <summary>
	/// Returns true as soon as the dialog is posted to the UI thread, before it appears.
	/// </summary>
	public bool ShowNotice()
	{
		if(false == mbShowNotice)
		{
			return false;
		}

		// Example: a version of 0 or 103 passes; 100 through 102 return false.
		if(0 == miVersion  ||  miVersion > 102)
		{

			AndroidJavaClass	jc				= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject 	activity 		= jc.GetStatic<AndroidJavaObject>("currentActivity");

			// Checked before posting, so a dialog is never built without buttons.
			if(0 == miBtnCount)
			{
				return false;
			}


			// Android dialogs must be built and shown on the UI thread, so the builder runs inside
			// runOnUiThread rather than on Unity's thread.
			activity.Call("runOnUiThread", new AndroidJavaRunnable(() => {
				
				AndroidJavaObject adBuilder = new AndroidJavaObject("android/app/AlertDialog$Builder", activity);
								
				adBuilder.Call<AndroidJavaObject>( "setTitle", strTitle );
				adBuilder.Call<AndroidJavaObject>( "setMessage", strContents );
				// Not cancelable, so it closes only through a button and one of the notice
				// listeners always runs.
				adBuilder.Call<AndroidJavaObject>( "setCancelable", false );

				// A single button uses strBtn1Name as the negative button, so pressing it leads to
				// SelectNegativeNotice.
				if(miBtnCount == 1)
				{
					adBuilder.Call<AndroidJavaObject>( "setNegativeButton", strBtn1Name, new NoticeNegativeButtonListner(this));
				}
				else
				{
					adBuilder.Call<AndroidJavaObject>( "setPositiveButton", strBtn2Name, new NoticePositiveButtonListner(this));
					adBuilder.Call<AndroidJavaObject>( "setNegativeButton", strBtn1Name, new NoticeNegativeButtonListner(this));
				}
								
								
				AndroidJavaObject adDialog = adBuilder.Call<AndroidJavaObject>("create");
				adDialog.Call( "show" );
			}));

			return true;
		}

		return false;
	}

	public void SelectPositiveNotice()
	{
		// strBtn2Link is empty when its tag was missing.
		Application.OpenURL(strBtn2Link);
	}

	public void SelectNegativeNotice()
	{
		UModule.instance.ShowPromtion();
	}


	#endregion









	/// <summary>
	/// SetAdValueSlot sets this from the frequency tag and replaces zero, negative or missing (-1)
	/// values with 2.
	/// </summary>
	public int miFrequency		= 2;
	/// <summary>
	/// Only SetAdVideoDefault sets this; slot parsing leaves it unchanged.
	/// </summary>
	public int miMilgiFree		= 2;

	/// <summary>
	/// Set by the first Awake; the Java listeners reach this object through it.
	/// </summary>
	public static ADInfo Instance = null;







	#region Dialog
	
	
	
	public void ShowExit()
	{
		// moduleCauly builds the exit dialog, and these listeners route the choice back to
		// SelectPositiveExit or SelectNegativeExit.
		moduleCauly.ShowExit( new PositiveButtonListner(this), new NegativeButtonListner(this) );
	}
	
	
	public void SelectPositiveExit()
	{
		FastExit();
	}
	
	public void SelectNegativeExit()
	{
	}
	
	
	
	public void ShowExitToMain()
	{
		moduleCauly.ShowExitToMain( new PositiveButtonListner2(this), new NegativeButtonListner2(this) );
	}
	
	
	public void SelectPositiveExit2()
	{
		// Loads by name, so a scene named Main must be in the build.
		SceneManager.LoadScene("Main");
	}
	
	public void SelectNegativeExit2()
	{
	}
	
	
	
	/// <summary>
	/// Clears every module, then quits. Any exception from Clear or the quit calls is logged and
	/// swallowed, so control returns to the caller.
	/// </summary>
	public void FastExit()
	{
		try
		{
			Clear();
					
			RealApplicationQuit();
		}
		catch ( Exception e )
		{
			Debug.Log( "FastExit Exception Occurred : " + e.Message );
		}
	}
	
	public void RealApplicationQuit()
	{
		AndroidJavaClass jcPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		AndroidJavaObject objActivity = jcPlayer.GetStatic<AndroidJavaObject>( "currentActivity" );
		// The Android activity is sent to the back and finished before Application.Quit ends the
		// Unity side.
		objActivity.Call<bool> ("moveTaskToBack", true);
		objActivity.Call ("finish");
		
		Application.Quit();
	}
	
	
	
	#endregion










	private ModuleAdmob		moduleAdmob		= null;
	private ModuleInmobi	moduleInmobi	= null;
	private ModuleCauly		moduleCauly		= null;
	private ModuleTnk		moduleTnk		= null;
	private ModuleUnity		moduleUnity		= null;
	private ModuleVungle	moduleVungle	= null;
	
	#region Init
	// ADMob + InMobi + Cauly + TNK Function / Unity + Vungle + TNK Function
	
	
	
	
	void Awake ()
	{
		// The first instance becomes Instance and runs Init; a later duplicate destroys its own
		// GameObject.
		if ( null == Instance )
		{
			Instance = this;
			
			Init ();
		}
		else if ( this != Instance )
		{
			Destroy ( gameObject );
		}
		
		
		// Keeps the object across scene loads, so the downloaded settings and ad lists survive
		// loading Main.
		DontDestroyOnLoad ( gameObject );


	}
	
	
	
	public void Init ()
	{
		// Reset first, so both ready queries report false until the new downloads finish.
		mbParseAd = false;
		mbParseNotice = false;
		
		InitModules();
		// The lists must exist before GetAdInfo finishes, because SetAdValueSlot and the default
		// setters append without null checks.
		listAd 			= new List<AD>();
		listAdVideo		= new List<ADV>();
		
		StartCoroutine("GetNoticeInfo");
		StartCoroutine("GetAdInfo");
		// Polls every 0.5 seconds after a 0.2-second delay; ReadyForAd cancels this once the ad
		// settings are parsed.
		InvokeRepeating( "ReadyForAd", 0.2f, 0.5f);
	}
	

	#endregion
	



	/// <summary>
	/// Position in listAd; LoadNext and LoadFailed advance it without bound, and CheckADList wraps
	/// it to 0.
	/// </summary>
	private int					idxFullAd		= 0;
	/// <summary>
	/// Position in listAdVideo; every ShowVideo and ShowVideoByZone call advances it, and
	/// CheckVideoList wraps it.
	/// </summary>
	private int					idxVideoAd		= 0;
	private	List<AD>			listAd			= null;
	private	List<ADV>			listAdVideo		= null;
	/// <summary>
	/// Set true on every path of GetAdInfo; ReadyForAd waits for it.
	/// </summary>
	private bool				mbParseAd		= false;
	/// <summary>
	/// Tagged block read by GetValue and GetValueByTag.
	/// </summary>
	private string				strAdInfo		= string.Empty;



	private void InitModules()
	{
		idxFullAd 		= 0;
		idxVideoAd		= 0;
		
		moduleAdmob		= new ModuleAdmob();
		moduleInmobi	= new ModuleInmobi();
		moduleCauly		= new ModuleCauly();
		moduleTnk		= new ModuleTnk();
		moduleUnity 	= new ModuleUnity();
		moduleVungle	= new ModuleVungle();

		moduleAdmob.Init();
		moduleInmobi.Init();
		moduleCauly.Init();
		moduleTnk.Init();
		moduleUnity.Init();
		moduleVungle.Init();
	}

	private void ReadyForAd()
	{
		if(true == mbParseAd)
		{
			// Cancelled before Load, so the first load runs only once.
			CancelInvoke("ReadyForAd");
			Load();
		}
	}
	
	/// <summary>
	/// Makes listAd[idxFullAd] a valid read: an empty list gets the four defaults, and an index
	/// past the end wraps to 0. Example: four entries with idxFullAd 4 gives 0.
	/// </summary>
	private void CheckADList()
	{
		if(null == listAd)
		{
			listAd = new List<AD>();
		}
		
		if(0 == listAd.Count)
		{
			idxFullAd = 0;
			SetAdValueDefault();
		}
		
		if(idxFullAd >= listAd.Count)
		{
			idxFullAd = 0;
		}
	}
	

	#region Full Ad
	
	public void LoadNext()
	{
		idxFullAd++;
		Load();
	}
	
	public void Load()
	{
		CheckADList();
		// LoadByName returns at once when the entry is already ready, so repeated Load calls do
		// not reload it.
		LoadByName(listAd[idxFullAd]);
		
		LogManager.Instance.AddLog( "Load : " + idxFullAd + " ( " + listAd[idxFullAd].ToString() + " ) " );
	}
	
	/// <summary>
	/// Shows the current entry if it is ready, without advancing idxFullAd.
	/// </summary>
	public void Show()
	{
		CheckADList();
		
		if(IsReadyByName(listAd[idxFullAd]))
		{
			ShowByName(listAd[idxFullAd]);
		}
		else
		{
			// Shows the first ready entry in list order; if none is ready, loads the next entry
			// instead.
			ShowReadyAD();
		}
	}
	
	public void ShowReadyAD()
	{
		foreach( AD key in listAd )
		{
			if(IsReadyByName(key))
			{
				LogManager.Instance.AddLog( "Show Ready AD (" + key.ToString() + ")" );
				
				ShowByName(key);
				return;
			}
		}
		
		// With nothing ready, this call shows nothing and only starts loading the next entry.
		LoadNext();
	}
	
	
	
	public void LoadByName( AD _name )
	{
		if ( IsReadyByName ( _name ) == true )
		{
			return;
		}
		
		switch ( _name )
		{
			case AD.tnk:
			{
				moduleTnk.Load();
			}
			break;
			
			case AD.admob:
			{
				moduleAdmob.Load();
			}
			break;
			
			case AD.cauly:
			{
				moduleCauly.Load();
			}
			break;
			
			case AD.inmobi:
			{
				moduleInmobi.Load();
			}
			break;
		}
	}
	
	/// <summary>
	/// Unmatched AD values count as not ready.
	/// </summary>
	public bool IsReadyByName(AD _name)
	{
		switch ( _name )
		{
			case AD.tnk:
			{
				return moduleTnk.IsReady();
			}
			
			case AD.admob:
			{
				return moduleAdmob.IsReady();
			}
			
			case AD.cauly:
			{
				return moduleCauly.IsReady();
			}
			
			case AD.inmobi:
			{
				return moduleInmobi.IsReady();
			}
			
			default:
			{
				return false;
			}
		}
	}
	
	public void ShowByName(AD _name)
	{
		switch ( _name )
		{
			case AD.tnk:
			{
				moduleTnk.Show();
			}
			break;
			
			case AD.admob:
			{
				moduleAdmob.Show();
			}
			break;
			
			case AD.cauly:
			{
				moduleCauly.Show();
			}
			break;
			
			case AD.inmobi:
			{
				moduleInmobi.Show();
			}
			break;
		}
	}
	

	#endregion
	
	
	
	/// <summary>
	/// Moves to the next entry whatever _key is. Example: with four entries and idxFullAd 3
	/// failing, the index becomes 4, CheckADList wraps it to 0, and admob loads.
	/// </summary>
	public void LoadFailed(AD _key)
	{
		LogManager.Instance.AddLog("Load Failed (" + _key.ToString() + ")");
		idxFullAd++;
		Load();
	}




	#region Video
	
	/// <summary>
	/// Loads all three video modules, whatever listAdVideo holds.
	/// </summary>
	public void LoadVideo()
	{
		moduleUnity.LoadVideo();
		moduleTnk.LoadVideo();
		moduleVungle.LoadVideo();
	}

	/// <summary>
	/// Works like CheckADList, but adding defaults does not reset idxVideoAd; the bounds check
	/// below wraps it.
	/// </summary>
	private void CheckVideoList()
	{
		if(null == listAdVideo)
		{
			listAdVideo = new List<ADV>();
		}
		
		if(0 == listAdVideo.Count)
		{
			SetAdVideoDefault();
		}
		
		if(idxVideoAd >= listAdVideo.Count)
		{
			idxVideoAd = 0;
		}
	}
	
	/// <summary>
	/// Example: list [unity, vungle, tnk] with idxVideoAd 2 and tnk not ready: ShowReadyVideo shows
	/// the first ready entry, the index becomes 3, and the next call wraps it to 0.
	/// </summary>
	public void ShowVideo()
	{
		CheckVideoList();
		
		if(IsReadyVideoByName(listAdVideo[idxVideoAd]))
		{
			ShowVideoByName(listAdVideo[idxVideoAd]);
			idxVideoAd++;
			
			// The index has already been incremented, so idxVideoAd - 1 names the entry just
			// shown.
			LogManager.Instance.AddLog("Show Video : " + idxVideoAd + " (" + listAdVideo[idxVideoAd - 1].ToString() + ")");
		}
		else
		{
			ShowReadyVideo();
			idxVideoAd++;
		}
	}
	
	/// <summary>
	/// If no entry is ready, all three modules start loading and nothing is shown.
	/// </summary>
	private void ShowReadyVideo()
	{
		foreach( ADV key in listAdVideo )
		{
			if(IsReadyVideoByName(key))
			{
				ShowVideoByName(key);
				
				return;
			}
		}
		
		LoadVideo();
	}
	
	

	
	/// <summary>
	/// _idx reaches only the unity module, as a zone id. When the current entry is not ready,
	/// ADV.unity is asked to show that zone without its readiness being checked.
	/// </summary>
	public void ShowVideoByZone ( int _idx )
	{
		CheckVideoList();
		
		if ( IsReadyVideoByNameAndIndex( listAdVideo[idxVideoAd], _idx ) == true )
		{
			ShowVideoByNameAndIndex(listAdVideo[idxVideoAd], _idx);
			idxVideoAd++;
		}
		else
		{
			ShowVideoByNameAndIndex( ADV.unity, _idx );
			idxVideoAd++;
		}
	}
	
	
	
	
	public bool IsReadyVideoByName(ADV _name)
	{
		switch ( _name )
		{
			case ADV.unity:
			{
				return moduleUnity.IsReadyVideo();
			}
			
			case ADV.tnk:
			{
				return moduleTnk.IsReadyVideo();
			}
			
			case ADV.vungle:
			{
				return moduleVungle.IsReadyVideo();
			}
			
			default:
			{
				return false;
			}
		}
	}
	
	/// <summary>
	/// Same as IsReadyVideoByName, except that unity is checked for the given zone.
	/// </summary>
	public bool IsReadyVideoByNameAndIndex(ADV _name, int _idx)
	{
		switch ( _name )
		{
			case ADV.tnk:
			{
				return moduleTnk.IsReadyVideo();
			}
			
			case ADV.unity:
			{
				return moduleUnity.IsReadyByZoneId( _idx );
			}
			
			case ADV.vungle:
			{
				return moduleVungle.IsReadyVideo ();
			}
			
			default:
			{
				return false;
			}
		}
	}
	
	/// <summary>
	/// Reads listAdVideo without CheckVideoList, so an empty list returns false.
	/// </summary>
	public bool IsReadyVideoByIndex ( int _idx )
	{
		foreach( ADV key in listAdVideo )
		{
			if ( IsReadyVideoByNameAndIndex ( key, _idx ) == true )
			{
				return true;
			}
		}
		
		return false;
	}
	
	
	/// <summary>
	/// Loads one named module, unlike LoadVideo, which loads all three.
	/// </summary>
	public void LoadVideoByName(ADV _name)
	{
		LogManager.Instance.AddLog("LoadVideo : " + _name);
		
		switch ( _name )
		{
			case ADV.unity:
			{
				moduleUnity.LoadVideo();
			}
			break;
			
			case ADV.tnk:
			{
				moduleTnk.LoadVideo();
			}
			break;
			
			case ADV.vungle:
			{
				moduleVungle.LoadVideo();
			}
			break;
		}
	}
	
	public void ShowVideoByName(ADV _name)
	{
		switch ( _name )
		{
			case ADV.unity:
			{
				moduleUnity.ShowVideo();
			}
			break;
			
			case ADV.tnk:
			{
				moduleTnk.ShowVideo();
			}
			break;
			
			case ADV.vungle:
			{
				moduleVungle.ShowVideo();
			}
			break;
		}
	}
	
	public void ShowVideoByNameAndIndex(ADV _name, int _idx)
	{
		switch ( _name )
		{
			case ADV.unity:
			{
				moduleUnity.ShowVideoByZoneId( _idx );
			}
			break;
			
			case ADV.tnk:
			{
				moduleTnk.ShowVideo();
			}
			break;
			
			case ADV.vungle:
			{
				moduleVungle.ShowVideo ( );
			}
			break;
		}
	}
	
	/// <summary>
	/// Checks the modules directly, ignoring what listAdVideo holds.
	/// </summary>
	public bool IsReadyVideo()
	{
		return moduleUnity.IsReadyVideo() || moduleTnk.IsReadyVideo() || moduleVungle.IsReadyVideo();
	}
	
	public bool IsReadyVideoByZone ( int _idx )
	{
		return moduleUnity.IsReadyByZoneId( _idx ) || moduleTnk.IsReadyVideo() || moduleVungle.IsReadyVideo();
	}
	#endregion
	
	
	/// <summary>
	/// Runs in FastExit before the quit calls.
	/// </summary>
	void Clear()
	{
		moduleAdmob.Clear();
		moduleInmobi.Clear();
		moduleCauly.Clear();
		moduleTnk.Clear();
		moduleUnity.Clear();
		moduleVungle.Clear();
	}
	


	/// <summary>
	/// _message is not read; LoadFailed advances idxFullAd and loads the next entry.
	/// </summary>
	public void LoadFailedByCauly(string _message)
	{
		LoadFailed(AD.cauly);
		LogManager.Instance.AddLog("Cauly : Load Failed");
	}

	public void LoadSuccessedByCauly(string _message)
	{
		LogManager.Instance.AddLog("Cauly : Load Succeeded");
	}

	/// <summary>
	/// Moves on to the next full-screen entry.
	/// </summary>
	public void LoadInitByCauly(string _message)
	{
		LogManager.Instance.AddLog("Cauly : Load Next");
		LoadNext();
	}


	/// <summary>
	/// Decodes with Encoding.Default; StringToByte encodes with UTF-8.
	/// </summary>
	string ByteToString(byte[] strByte)
	{
		string str = Encoding.Default.GetString(strByte);
		return str;
	}
	
	byte[] StringToByte(string str)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(str);
		return bytes;
	}


	/// <summary>
	/// Runs after each outcome of GetAdInfo and again at the end of SetAdValueSlot.
	/// </summary>
	void PrintList()
	{
		foreach( AD key in listAd )
		{
			LogManager.Instance.AddLog("AD List : " + key.ToString() );
		}

		foreach( ADV key in listAdVideo )
		{
			LogManager.Instance.AddLog("AD Video List : " + key.ToString() );
		}
	}
	
	
	
	

	
	/// <summary>
	/// Every path sets mbParseAd, so ReadyForAd always stops polling once this ends.
	/// </summary>
	IEnumerator GetAdInfo()
	{
		WWW www = new WWW("https://settings.example/ad/100");
		yield return www;
		
		if(www.error == null)
		{
			int start = www.text.IndexOf("{시작}");
			if(start == -1 || www.text.IndexOf("{/시작}", start) == -1)
			{
				// Missing markers are handled like a download error, with both default lists.
				SetAdValueDefault();
				SetAdVideoDefault();
				mbParseAd = true;

				PrintList();
				yield break;
			}

			// end points past the closing marker, so strAdInfo keeps both "{시작}" and "{/시작}".
			int end = www.text.IndexOf("{/시작}", start) + "{/시작}".Length;
			strAdInfo = www.text.Substring(start, end - start);

			Debug.LogWarning("GetAdInfo : " + strAdInfo);
			
			// Fills the lists from tags only; a list left empty gets its defaults from CheckADList
			// or CheckVideoList on first use.
			SetAdValueSlot();
			mbParseAd = true;

			PrintList();
		}
		else
		{
			SetAdValueDefault();
			SetAdVideoDefault();
			mbParseAd = true;

			PrintList();
		}
	}
	
	/// <summary>
	/// Appends rather than replaces, so callers use it on an empty list; it also resets both
	/// indices.
	/// </summary>
	void SetAdValueDefault()
	{
		listAd.Add(AD.admob);
		listAd.Add(AD.cauly);
		listAd.Add(AD.inmobi);
		listAd.Add(AD.tnk);

		miFrequency = 2;

		idxFullAd = 0;
		idxVideoAd = 0;
	}
	
	/// <summary>
	/// Appends the three video defaults without touching idxVideoAd.
	/// </summary>
	void SetAdVideoDefault()
	{
		listAdVideo.Add(ADV.unity);
		listAdVideo.Add(ADV.vungle);
		listAdVideo.Add(ADV.tnk);

		miMilgiFree = 2;
	}



	/// <summary>
	/// Returns 1 when the opening tag is absent; unlike GetValueByTag, it uses int.Parse, which
	/// throws on non-numeric content.
	/// </summary>
	int GetValue(string open, string close)
	{
		int start	= 0;
		int end		= 0;
		int count	= 1;
		int adType	= 0;
		
		start = strAdInfo.IndexOf(open);
		
		if (start == -1)
		{
			return 1;
		}
		
		start += open.Length;
		end = strAdInfo.IndexOf(close);
		
		count = end - start;
		
		adType = int.Parse(strAdInfo.Substring(start, (count <= 0) ? 1 : count));
		
		return adType;
	}
	
	
	
	/// <summary>
	/// True once the notice download has finished, whatever its outcome.
	/// </summary>
	public bool GetReadyNotice()
	{
		return mbParseNotice;
	}
	
	public bool GetReadyAdSetting()
	{
		return mbParseAd;
	}
	
	
	
	/// <summary>
	/// Unlike Show, this neither falls back to another entry nor changes idxFullAd.
	/// </summary>
	public void ShowOrLoadByName(AD _name)
	{
		switch ( _name )
		{
			case AD.tnk:
			{
				if(IsReadyByName(_name))
				{
					moduleTnk.Show();
				}
				else
				{
					moduleTnk.Load();
				}
				break;
			}
			
			case AD.admob:
			{
				if(IsReadyByName(_name))
				{
					moduleAdmob.Show();
				}
				else
				{
					moduleAdmob.Load();
				}

				break;
			}
			
			case AD.cauly:
			{
				if(IsReadyByName(_name))
				{
					moduleCauly.Show();
				}
				else
				{
					moduleCauly.Load();
				}
				break;
			}
			
			case AD.inmobi:
			{
				if(IsReadyByName(_name))
				{
					moduleInmobi.Show();
				}
				else
				{
					moduleInmobi.Load();
				}
				break;
			}
		}
	}





	#region Init Version 102
	
	/// <summary>
	/// Appends an entry for each known code in slot order; missing tags (-1) and unknown codes add
	/// nothing. Example: slot 0 holding 2 and slot 1 holding 7 gives [cauly, tnk].
	/// </summary>
	void SetAdValueSlot()
	{
		int value = 0;
		
		for( int i = 0; i < MAX_SLOT; i++ )
		{
			value = 0;
			// The doubled braces in the format string produce literal braces, so the slot index
			// ends up inside the tag.
			value = GetValueByTag(string.Format("{{전면슬롯{0:G}}}", i), string.Format("{{/전면슬롯{0:G}}}", i));
			Debug.Log("SetAdValueSlot Interstitial : " + value);
			
			switch(value)
			{
				case 1:
					listAd.Add(AD.admob);
					break;
					
				case 2:
					listAd.Add(AD.cauly);
					break;
					
				case 3:
					listAd.Add(AD.inmobi);
					break;

				case 7:
					listAd.Add(AD.tnk);
					break;

				default:
					break;
			}
		}

		for( int i = 0; i < MAX_SLOT; i++ )
		{
			value = 0;
			value = GetValueByTag(string.Format("{{영상슬롯{0:G}}}", i), string.Format("{{/영상슬롯{0:G}}}", i));
			Debug.Log("SetAdValueSlot Video : " + value);
			
			switch(value)
			{
				case 4:
					listAdVideo.Add(ADV.unity);
					break;
					
				case 5:
					listAdVideo.Add(ADV.vungle);
					break;

				case 7:
					listAdVideo.Add(ADV.tnk);
					break;

				default:
					break;
			}
		}
		
		value = 0;
		value = GetValueByTag( "{전면빈도}", "{/전면빈도}" );
		// A missing tag returns -1 here, which also falls back to 2.
		if(0 >= value)
		{
			miFrequency = 2;
		}
		else
		{
			miFrequency = value;
		}
		
		PrintList();
	}
	
	/// <summary>
	/// Returns -1 when the opening tag is absent. GetValue returns 1 and GetValueNoticeNum returns
	/// 0 in the same case, so callers test different sentinels. The closing tag is searched from
	/// the start of the whole text, not after the opening tag. A count of zero or less reads one
	/// character. Non-numeric content reads as 0.
	/// </summary>
	int GetValueByTag(string open, string close)
	{
		int start	= 0;
		int end		= 0;
		int count	= 1;
		int adType	= 0;
		
		start = strAdInfo.IndexOf(open);
		
		if (start == -1)
		{
			return -1;
		}
		
		start += open.Length;
		end = strAdInfo.IndexOf(close);
		
		count = end - start;
		
		// TryParse leaves adType at 0 on failure, and 0 matches no slot case.
		int.TryParse(strAdInfo.Substring(start, (count <= 0) ? 1 : count), out adType);
		
		return adType;
	}
	#endregion
}
