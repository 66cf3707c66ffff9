/*
 * Keeps the game's settings, scores and per-level records in static fields, reached through one
 * lazily created instance, and moves them to and from PlayerPrefs. LoadPref must run first: it
 * reads the settings, fills the 3×100 record table and either seeds or reloads the 121-entry
 * used-map list, then sets mbLoaded. Toggles, SetBestScore and UpdateRecord change a field and
 * then call SavePref, which writes everything back and flushes. Map choice works on the used list:
 * MakeNewMapIndex puts the next unused index into miCurrentMap, and UpdateUsed marks it used.
 * Better records send stage totals to leaderboards and achievements through MyGoogle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class DataManager
{
    /// <summary>
    /// The constructor is private, so this getter is the only way an instance is made; the first
    /// access creates it.
    /// </summary>
    public static DataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataManager();
            }
            return instance;
        }
    }
    private static DataManager instance = null;
    /// <summary>
    /// Stays false until the first LoadPref, which seeds the used list and sets it true. After the
    /// next SavePref, later launches reload that list instead of seeding it.
    /// </summary>
    public static bool mbCreate = false;
    public static bool mbEffect = true;
    public static bool mbMusic = true;
    public static bool mbAiming = true;
    public static int miSpeedIndex = 0;
    public static int miBGMIndex = 0;
    public static bool mbReviewed = false;
    public static bool mbLogined = false;
    bool isEnglish = false;
    public static int miBest = 0;
    public static int miUserLevel = 0;
    public static long mlUserScore = 0;
    public static bool mbExistSavedScene = false;
    public static int miPlayCount = 0;
    public static bool mbBreakRecord = false;

    public static int miScore = 0;
    public static int miCurrentMap = 0;
    public static bool mbLoaded  = false;

    public static int miCurrentStage = 0; // stage index in playerData.stage[stage, level]
    public static int miCurrentLevel = 0; // level index in playerData.stage[stage, level]

    public static int miCurrentBest = 0;

    /// <summary>
    /// Holds 121 map indexes. It stays null until CreateMapList or LoadMapList runs.
    /// </summary>
    private ArrayList listMap = null;

    public static PlayerData playerData = null;

    /// <summary>
    /// One pair per map, with the map index as Key and 0 (unused) or 1 (used) as Value. It is
    /// filled only by LoadPref, and SavePref needs it filled.
    /// </summary>
    private List<KeyValuePair<int, int>> listUsed = null;

    private DataManager()
    {

    }

    public void LoadPref()
    {

        // PlayerPrefs holds only ints, so each bool is stored as 1 or 0 and read back by comparing
        // with 1.
        mbCreate = PlayerPrefs.GetInt("mbCreate", 0) == 1 ? true : false;
        mbEffect = PlayerPrefs.GetInt("mbEffect", 1) == 1 ? true : false;
        mbMusic = PlayerPrefs.GetInt("mbMusic", 1) == 1 ? true : false;
        mbAiming = PlayerPrefs.GetInt("mbAiming", 1) == 1 ? true : false;

        miSpeedIndex = PlayerPrefs.GetInt("miSpeedIndex", 0);
        mbReviewed = PlayerPrefs.GetInt("mbReviewed", 0) == 1 ? true : false;
        mbLogined = PlayerPrefs.GetInt("mbLogined", 0) == 1 ? true : false;
        isEnglish = PlayerPrefs.GetInt("isEnglish", 0) == 1 ? true : false;
        miBest = PlayerPrefs.GetInt("miBest", 0);
        miUserLevel = PlayerPrefs.GetInt("miUserLevel", 0);
        miCurrentMap = PlayerPrefs.GetInt("miCurrentMap", 0);
        miBGMIndex = PlayerPrefs.GetInt("miBGMIndex", 0);
        mbExistSavedScene = PlayerPrefs.GetInt("mbExistSavedScene", 0) == 1 ? true : false;

        // This runs after the stored isEnglish has been read, so the device language decides the
        // value for this session.
        SetLanguage();

        LoadPlayData();
        
        if (!mbCreate)
        {
            mbCreate = true;
            InitUsedList();
        }
        else
        {
            LoadUsedList();
        }
        
        // This is set only after the record table and the used list are ready.
        mbLoaded = true;
    }

    public void SavePref()
    {
        PlayerPrefs.SetInt("mbCreate", mbCreate ? 1 : 0);
        PlayerPrefs.SetInt("mbEffect", mbEffect ? 1 : 0);
        PlayerPrefs.SetInt("mbMusic", mbMusic ? 1 : 0);
        PlayerPrefs.SetInt("mbAiming", mbAiming ? 1 : 0);
        PlayerPrefs.SetInt("miSpeedIndex", miSpeedIndex);
        PlayerPrefs.SetInt("mbReviewed", mbReviewed ? 1 : 0);
        PlayerPrefs.SetInt("mbLogined", mbLogined ? 1 : 0);
        PlayerPrefs.SetInt("isEnglish", isEnglish ? 1 : 0);
        PlayerPrefs.SetInt("miBest", miBest);
        PlayerPrefs.SetInt("miUserLevel", miUserLevel);
        PlayerPrefs.SetInt("miCurrentMap", miCurrentMap);
        PlayerPrefs.SetInt("miBGMIndex", miBGMIndex);
        PlayerPrefs.SetInt("mbExistSavedScene", mbExistSavedScene ? 1 : 0);

        // The used list and the record table go in before Save, so one flush writes the settings,
        // flags and records together.
        SaveUsedList();
        SavePlayData();

        PlayerPrefs.Save();
    }
    
    public void SetLanguage()
    {
        // Only a system language whose name is "korean" gives false; every other language gives
        // true.
        var str_language = Application.systemLanguage.ToString().ToLower();

        if ("korean" == str_language)
        {
            isEnglish = false;
        }
        else
        {
            isEnglish = true;
        }
    }

    public bool GetIsEnglish()
    {
        return isEnglish;
    }

    public void ToggleMusic()
    {
        mbMusic = !mbMusic;
        SavePref();
    }

    public void ToggleEffect()
    {
        mbEffect = !mbEffect;
        SavePref();
    }

    public void ToggleAiming()
    {
        mbAiming = !mbAiming;
        SavePref();
    }

    public bool SetBestScore(int _score)
    {
        // The test is strict. With a best of 100, a score of 100 leaves the best unchanged and
        // returns false.
        if (miBest < _score)
        {
            miBest = _score;
            mbBreakRecord = true;
        }
        else
        {
            mbBreakRecord = false;
        }
        SavePref();
        return mbBreakRecord;
    }

    public void LevelUp()
    {
        // The level is capped at 9999 and is not saved here; it is written on the next SavePref.
        miUserLevel++;
        if (miUserLevel > 9999)
        {
            miUserLevel = 9999;
        }
    }

    public void GiveReward()
    {
    }

    public void FailReward()
    {
    }

    #region MAP_LIST
    public void CreateMapList()
    {
        listMap = new ArrayList();

        // Fills the list with 0..120 in order, so each slot holds its own index until ShuffleMap
        // runs.
        for (int i = 0; i < 121; i++)
        {
            listMap.Add(i);
        }
    }

    private void LoadMapList()
    {
        listMap = new ArrayList();

        for (int i = 0; i < 121; i++)
        {
            listMap.Add(PlayerPrefs.GetInt("listMap" + i, 0));
        }
    }

    private void SaveMapList()
    {
        for (int i = 0; i < 121; i++)
        {
            PlayerPrefs.SetInt("listMap" + i, (int)listMap[i]);
        }
    }

    public void ShuffleMap()
    {
        listMap = ShuffleArrayList(listMap);
    }

    public void PrintList()
    {
        foreach (int item in listMap)
        {
            Debug.Log("listMap " + item);
        }
    }

    public int GetMapIndexByLevel(int _level)
    {
        // The level wraps around every 121 maps; for example, level 130 reads slot 9.
        return (int)listMap[_level % 121];
    }

    /// <summary>
    /// Output is Shuffled
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public ArrayList ShuffleArrayList(ArrayList source)
    {
        ArrayList result = new ArrayList();

        System.Random r = new System.Random();

        // Each item is drawn at random and removed from source, so the list passed in ends up
        // empty and only the returned list holds the items.
        while (source.Count > 0)
        {
            int index = r.Next(source.Count);
            result.Add(source[index]);
            source.RemoveAt(index);
        }
        
        return result;
    }

    #endregion

    #region NEW_LIST

    private void InitUsedList()
    {
        if (listUsed == null)
        {
            listUsed = new List<KeyValuePair<int, int>>();
        }

        listUsed.Clear();

        // Every one of the 121 maps starts with Value 0, which means not yet used.
        for (int i = 0; i < 121; i++)
        {
            listUsed.Add(new KeyValuePair<int, int>(i, 0));
        }
    }

    private void SaveUsedList()
    {
        foreach (KeyValuePair<int, int> kvp in listUsed)
        {
            // Each pair is saved under "used" plus its key, so the stored data does not depend on
            // the list's current order.
            PlayerPrefs.SetInt("used" + kvp.Key, kvp.Value);
        }
    }

    private void LoadUsedList()
    {
        if (listUsed == null)
        {
            listUsed = new List<KeyValuePair<int, int>>();
        }

        listUsed.Clear();

        for (int i = 0; i < 121; i++)
        {
            listUsed.Add(new KeyValuePair<int, int>(i, PlayerPrefs.GetInt("used" + i, 0)));
        }
    }

    public void SortUsedList(bool _asc)
    {
        if (_asc)
        {
            // This reorders the list by flag only, so list position no longer matches map index.
            // Lookups by key, as in UpdateUsed, still work.
            listUsed = listUsed.OrderBy(x => x.Value).ToList<KeyValuePair<int, int>>();
        }
        else
        {
            listUsed = listUsed.OrderByDescending(x => x.Value).ToList<KeyValuePair<int, int>>();
        }
    }

    public void MakeNewMapIndex()
    {
        var arr3 = from kvp in listUsed
                   where kvp.Value == 0
                   select kvp.Key;

        int arr3Count = arr3.Count();

        // When every map is used, a random list entry is picked. Range with int arguments leaves
        // out the upper bound, so positions 0..120 are possible.
        if (arr3Count < 1)
        {
            miCurrentMap = listUsed[UnityEngine.Random.Range(0, 121)].Key;
        }
        else
        {
            // Takes the smallest unused key, whatever the list order. For example, if maps 0 to 4
            // are used, map 5 is chosen.
            miCurrentMap = arr3.Min();
        }
    }

    public string GetUnUsedList()
    {
        var arr3 = from kvp in listUsed
                   where kvp.Value == 0
                   select kvp.Key;

        StringBuilder sb = new StringBuilder();
        sb.Append("Unused Key List : \n");

        foreach (int item in arr3)
        {
            sb.Append(item);
            sb.Append(", ");
        }

        return sb.ToString();
    }

    public void UpdateUsed()
    {
        // The entry is found by key because SortUsedList may have moved it. KeyValuePair cannot be
        // changed in place, so a new pair with Value 1 replaces it.
        int index = listUsed.FindIndex(x => x.Key == miCurrentMap);
        Debug.Log("UpdateUsed Before : " + listUsed[index]);
        KeyValuePair<int, int> coco = new KeyValuePair<int, int>(miCurrentMap, 1);
        listUsed[index] = coco;
        Debug.Log("UpdateUsed After : " + listUsed[index]);
    }

    // ! FOR DEBUG !
    private void PrintMapList()
    {
        Debug.Log("*********************************************************************************");
        foreach (KeyValuePair<int, int> item in listUsed)
        {
            Debug.Log("Key : Value = " + item.Key + " : " + item.Value);
        }
        Debug.Log("*********************************************************************************");
    }

    // ! FOR DEBUG !
    public string GetMapList()
    {
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < listUsed.Count; i++)
        {
            sb.Append(listUsed[i].Value + " | ");

            // Puts a line break after every tenth value, so the 121 flags print as twelve full
            // rows and one value on the last row.
            if ((i + 1) % 10 == 0)
            {
                sb.Append("\n");
            }
        }

        return sb.ToString();
    }
    #endregion

    public void SetCurrentRecord(float _timeMilli)
    {
    }

    public void UpdateRecord(int _record)
    {
        Debug.Log("UpdateRecord : " + _record);

        // The mania achievement goes up on every reported run, whether or not the record improves.
        SetAchievementsMania();

        // 540000 is what LoadPlayData stores for a level with no saved record, so this branch is
        // the first record for the level.
        if (playerData.stage[miCurrentStage, miCurrentLevel] == 540000) // default value
        {
            playerData.stage[miCurrentStage, miCurrentLevel] = _record;
            SetLeaderBoard();
            SetAchievements();
            SavePref();
        }
        else
        {
            // Lower values count as better. With 30000 stored, 29000 replaces it, but 31000 is
            // ignored and nothing is saved.
            if (_record < playerData.stage[miCurrentStage, miCurrentLevel])
            {
                playerData.stage[miCurrentStage, miCurrentLevel] = _record;
                SetLeaderBoard();
                SavePref();
            }
        }
    }

    private void SetLeaderBoard()
    {
        // Each of stages 0, 1 and 2 has its own leaderboard, which gets that stage's summed time.
        // Other stage values send nothing.
        if (miCurrentStage == 0)
        {
            MyGoogle.Instance.SetLeaderboard("YOUR_LEADERBOARD_ID_STAGE_1", GetTotalTime(0));
        }
        else if (miCurrentStage == 1)
        {
            MyGoogle.Instance.SetLeaderboard("YOUR_LEADERBOARD_ID_STAGE_2", GetTotalTime(1));
        }
        else if (miCurrentStage == 2)
        {
            MyGoogle.Instance.SetLeaderboard("YOUR_LEADERBOARD_ID_STAGE_3", GetTotalTime(2));
        }
    }

    private void SetAchievements()
    {
        if (miCurrentStage == 0)
        {
            MyGoogle.Instance.AchievementIncrement("YOUR_ACHIEVEMENT_ID_RECORD_1", 1);
        }
        else if (miCurrentStage == 1)
        {
            MyGoogle.Instance.AchievementIncrement("YOUR_ACHIEVEMENT_ID_RECORD_2", 1);
        }
        else if (miCurrentStage == 2)
        {
            MyGoogle.Instance.AchievementIncrement("YOUR_ACHIEVEMENT_ID_RECORD_3", 1);
        }
    }

    private void SetAchievementsMania()
    {
        if (miCurrentStage == 0)
        {
            MyGoogle.Instance.AchievementIncrement("YOUR_ACHIEVEMENT_ID_MANIA_1", 1);
        }
        else if (miCurrentStage == 1)
        {
            MyGoogle.Instance.AchievementIncrement("YOUR_ACHIEVEMENT_ID_MANIA_2", 1);
        }
        else if (miCurrentStage == 2)
        {
            MyGoogle.Instance.AchievementIncrement("YOUR_ACHIEVEMENT_ID_MANIA_3", 1);
        }
    }

    public void LoadPlayData()
    {
        playerData = new PlayerData();
        // Each of the 3 stages × 100 levels is read from a key like "stage1_7". Unsaved levels get
        // 540000, so PlayerData.stage must be at least 3×100.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 100; j++)
            {
                playerData.stage[i, j] = PlayerPrefs.GetInt("stage" + i + "_" + j, 540000);
            }
        }
    }

    public void SavePlayData()
    {
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 100; j++)
            {
                PlayerPrefs.SetInt("stage" + i + "_" + j, playerData.stage[i, j]);
            }
        }
    }

    public int GetTotalTime(int _stageIndex)
    {
        int total = 0;

        // Sums the first G.COUNT_PER_STAGE[_stageIndex] levels of the stage. Levels not yet played
        // each add 540000 to the total.
        for (int i = 0; i < G.COUNT_PER_STAGE[_stageIndex]; i++)
        {
            total = total + playerData.stage[_stageIndex, i];
        }

        return total;
    }
}
