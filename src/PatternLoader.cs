using System;
using UnityEngine;

/// <summary>
/// Reads a level's bricks from Resources/Map/stageN.txt: one line a level, comma-separated cell
/// values row by row, 23 a row. A line may end early; the rest of the cells are empty.
/// </summary>
public class PatternLoader
{
    private static PatternLoader instance = null;

    private int[] miaMapData = new int[460];

    public static PatternLoader Instance()
    {
        if (instance == null)
        {
            instance = new PatternLoader();
        }
        return instance;
    }

    public void Load(int _stage, int _level)
    {
        string[] lines = Resources.Load<TextAsset>("Map/stage" + _stage).text.Split('\n');
        string[] cells = lines[_level].Trim().Split(',', StringSplitOptions.RemoveEmptyEntries);

        miaMapData = new int[460];
        for (int i = 0; i < cells.Length; i++)
        {
            miaMapData[i] = int.Parse(cells[i]);
        }
    }

    public int[] GetMapData()
    {
        return miaMapData;
    }
}
