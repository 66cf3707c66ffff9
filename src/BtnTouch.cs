/*
 * Shrinks this object to 90% of its starting width and height while touched, and restores it on
 * release or exit.
 */
using UnityEngine;

public class BtnTouch : MonoBehaviour
{
    Vector3 scaleOrigin;
    Vector3 scaleZoom;

	void Awake()
    {
        // The two-argument Vector3 constructor sets z to 0 in both stored scales.
        scaleOrigin = new Vector3(transform.localScale.x, transform.localScale.y);
        scaleZoom = new Vector3(transform.localScale.x * 0.9f, transform.localScale.y * 0.9f);
	}

    void OnTouchDown()
    {
        transform.localScale = scaleZoom;
    }

    void OnTouchUp()
    {
        transform.localScale = scaleOrigin;
    }

    void OnTouchStay()
    {
    }

    void OnTouchExit()
    {
        transform.localScale = scaleOrigin;
    }
}
