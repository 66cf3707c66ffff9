/*
 * Hides its own game object when the close handler runs.
 */
using UnityEngine;

public class PopInfo : MonoBehaviour {

    public void ButtonClose()
    {
        gameObject.SetActive(false);
    }
}
