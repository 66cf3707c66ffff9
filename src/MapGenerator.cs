/*
 * Displays the brick layout for one stage and level. StartDisplay asks PatternLoader for the map
 * of miStage and the shared DataManager.miCurrentLevel, then places a brick prefab on each nonzero
 * cell of a 23-column grid and writes debug info. The left and right buttons change that static
 * level, destroy every brick and rebuild. Pressing Escape twice within five seconds loads the
 * "Stage" scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;

public class MapGenerator : MonoBehaviour {
	public Text txtDebug ;
	public GameObject pfBricks ;

	private int[] miaPattern ;
	private Sprite[] sprBricks ;
	private ArrayList listBricks ;
	private float lastTime ;

	public int miStage;
	
	/// <summary>
	/// Awake runs before Start, so the list and sprites exist before StartDisplay builds bricks.
	/// </summary>
	void Awake() {
		Init();
	}
	
	// Use this for initialization
	void Start () {
		StartDisplay() ;
	}

	private void Init() {
		listBricks = new ArrayList() ;

		sprBricks = Resources.LoadAll<Sprite>("Game/block") ;
	}

	public void StartDisplay() {
		PatternLoader.Instance().Load( miStage, DataManager.miCurrentLevel ) ;
		miaPattern = PatternLoader.Instance().GetMapData() ;
		MakeBricks() ;
	}

	public Sprite GetSpriteByLife(int _life) {
		// Lives 1 to 4 map to indices 0 to 3, and any higher life shares index 4; _life must be at
		// least 1.
		if( _life > 4 ) {
			return sprBricks[4] ;
		} else {
			return sprBricks[_life - 1] ;
		}
	}

	private void MakeBricks() {
		Vector2 vPos ;

		// The 460 cells form 20 rows of 23; for example i = 47 gives column 1, row 2, so x =
		// -2.558 and y = 3.06.
		for( int i = 0 ; i < 460 ; i ++ ) {
			if( miaPattern[i] == 0 ) {
				continue ;
			} else {
				GameObject obj ;
				vPos.x = -2.814f + 0.256f * ( i % 23 ) ;
				vPos.y = 3.56f + -0.25f * ( i / 23 ) ;

				obj = Instantiate( pfBricks, vPos, Quaternion.identity ) as GameObject ;
				obj.transform.parent = this.transform ;
				listBricks.Add( obj ) ;
				Blocks script = obj.GetComponent<Blocks>() ;
				// Negative cells still get a brick, but Init is not called on it.
				if( miaPattern[i] > 0 ) {
					script.Init( miaPattern[i] ) ;
				}
			}
		}

		ShowInfo() ;
	}

	public void RemoveAll() {
		foreach( GameObject obj in listBricks ) {
			Destroy( obj ) ;
		}
		listBricks.Clear() ;
	}

	public void ButtonLeft() {
		DataManager.miCurrentLevel -- ;
		if( DataManager.miCurrentLevel < 0 ) {
			DataManager.miCurrentLevel = 0 ;
		}
		
		RemoveAll() ;
		StartDisplay() ;
	}

	public void ButtonRight() {
		DataManager.miCurrentLevel ++ ;
		if( DataManager.miCurrentLevel >= G.COUNT_PER_STAGE[miStage] ) {
			DataManager.miCurrentLevel = G.COUNT_PER_STAGE[miStage] - 1 ;
		}
		
		RemoveAll() ;
		StartDisplay() ;
	}

	public void ButtonExit() {
		// A zero lastTime means no earlier press; a press more than five seconds after the last
		// one restarts the wait.
		if( lastTime == 0 ) {
			lastTime = Time.time ;
		} else {
			Debug.Log( "last : current = " + lastTime + " : " + Time.time ) ;
			if( ( Time.time - lastTime ) < 5.0f ) {
				Application.LoadLevel("Stage") ;
			} else {
				lastTime = Time.time ;
			}
		}
	}
	public void ShowInfo() {
		StringBuilder sb = new StringBuilder() ;

		// Preferences are loaded once, before the map lists are read.
		if( DataManager.mbLoaded == false ) {
			DataManager.Instance.LoadPref() ;
		}
		
		sb.Append( "Map Index : " + miStage + ", " + DataManager.miCurrentLevel ) ;
		sb.Append("\n");
		sb.Append( "Total Block : "+listBricks.Count ) ;
		sb.Append( "\n" ) ;
		sb.Append( DataManager.Instance.GetMapList() ) ;
		sb.Append( "\n" ) ;
		sb.Append( DataManager.Instance.GetUnUsedList() ) ;
		
		txtDebug.text = sb.ToString() ;
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ButtonExit() ;
		} 
	}
	public void RealApplicationQuit() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		jo.Call<bool>("moveTaskToBack", true);
		jo.Call("finish");
		
		Application.Quit();
	}
}
