using UnityEngine;

/// <summary>
/// The brick prefab's behaviour. Its parent is the MapGenerator that placed it.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class Blocks : MonoBehaviour
{
    public int miLife;

    public void Init(int _life)
    {
        miLife = _life;
        GetComponent<SpriteRenderer>().sprite = transform.parent.GetComponent<MapGenerator>().GetSpriteByLife(_life);
    }
}
