using UnityEngine;

/// <summary>
/// The Game scene's level: its start, its record and its bricks.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game instance = null;

    public MapGenerator mapGenerator;

    private float mfStartTime;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        DataManager.miCurrentBest = DataManager.playerData.stage[DataManager.miCurrentStage, DataManager.miCurrentLevel];
        DataManager.miPlayCount++;
        mfStartTime = Time.time;
    }

    /// <summary>
    /// Milliseconds since the level started.
    /// </summary>
    public int GetRecord()
    {
        return (int)((Time.time - mfStartTime) * 1000);
    }

    public void RedrawBricks()
    {
        mapGenerator.RemoveAll();
        mapGenerator.StartDisplay();
    }
}
