/*
 * Scrolls this object's material texture vertically at a speed other code raises or lowers through
 * SpeedUp and SpeedDown, and keeps one instance alive across scene loads.
 */
using UnityEngine;

public class BgScroll : MonoBehaviour
{
    public static BgScroll Instance;

    public float ScrollSpeed = 0.05f;

    private float Target_Offset = 0;
    private float SPEED_MAX = 5f;     // 최대 스피드

	// Use this for initialization
	void Awake ()
    {
        // The first instance becomes Instance and persists, and any later copy is destroyed at
        // once.
        if (null == Instance)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            DestroyImmediate(this.gameObject);
            return;
        }        
	} //end Awake()

    public void SpeedUp()
    {
        ScrollSpeed += 0.05f;

        // Speed moves in 0.05 steps and stays within 0.05 to SPEED_MAX, so 4.98 plus 0.05 gives
        // 5.03, which is clamped to 5.
        if (ScrollSpeed >= SPEED_MAX)
        {
            ScrollSpeed = SPEED_MAX;
        }
    }

    public void SpeedDown()
    {
        ScrollSpeed -= 0.05f;

        if (ScrollSpeed <= 0.05f)
        {
            ScrollSpeed = 0.05f;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The offset keeps accumulating, so a speed change alters the scroll rate without making
        // the texture jump.
        Target_Offset += Time.deltaTime * ScrollSpeed;        
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0.0f, Target_Offset);        
	} //end Update()
}
