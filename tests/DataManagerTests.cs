/*
 * Exercises DataManager's stored preferences, best score, level cap, language, shuffled map list
 * and stage records. All of this lives in static fields and PlayerPrefs shared between tests, so
 * each test first sets the values it later reads.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataManagerTests
{
    /// <summary>
    /// The instance methods act on DataManager's static fields.
    /// </summary>
    DataManager dm = DataManager.Instance;

    public DataManagerTests()
    {
        Host.Start();
    }

    [Fact]
    public void PreferencesRoundTripAndToggles()
    {
        DataManager.mbMusic = true;
        DataManager.mbEffect = true;
        DataManager.mbAiming = true;
        DataManager.miSpeedIndex = 3;
        DataManager.playerData.stage[2, 7] = 12345;
        // Music and aiming end up off; effect is toggled twice and ends up on.
        dm.ToggleMusic();
        dm.ToggleAiming();
        dm.ToggleEffect();
        dm.ToggleEffect();

        // The in-memory values are overwritten so LoadPref has to restore them from storage,
        // including speed index 3 and the stage time.
        DataManager.mbMusic = true;
        DataManager.mbAiming = true;
        DataManager.miSpeedIndex = 0;
        dm.LoadPref();
        Assert.False(DataManager.mbMusic);
        Assert.False(DataManager.mbAiming);
        Assert.True(DataManager.mbEffect);
        Assert.Equal(3, DataManager.miSpeedIndex);
        Assert.Equal(12345, DataManager.playerData.stage[2, 7]);
    }

    [Fact]
    public void BestScoreNeedsAHigherScoreAndLevelStopsAt9999()
    {
        DataManager.miBest = 100;
        // Only a strictly higher score counts: 101 beats 100, while 101 again and 50 do not.
        Assert.True(dm.SetBestScore(101));
        Assert.False(dm.SetBestScore(101));
        Assert.False(dm.SetBestScore(50));
        Assert.Equal(101, DataManager.miBest);

        // The level goes from 9998 to 9999 and then stays there.
        DataManager.miUserLevel = 9998;
        dm.LevelUp();
        dm.LevelUp();
        Assert.Equal(9999, DataManager.miUserLevel);
    }

    [Fact]
    public void LanguageFollowsTheSystem()
    {
        // A Korean UI culture turns English off; French turns it on.
        CultureInfo.CurrentUICulture = new CultureInfo("ko-KR");
        dm.SetLanguage();
        Assert.False(dm.GetIsEnglish());
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        dm.SetLanguage();
        Assert.True(dm.GetIsEnglish());
    }

    [Fact]
    public void MapListsTrackUsedMaps()
    {
        dm.CreateMapList();
        dm.ShuffleMap();
        // The 121 levels map to a permutation of 0 to 120, and level 125 wraps to the map of level
        // 4 (125 - 121 = 4).
        int[] maps = Enumerable.Range(0, 121).Select(dm.GetMapIndexByLevel).ToArray();
        Assert.Equal(Enumerable.Range(0, 121), maps.OrderBy(i => i));
        Assert.Equal(maps[4], dm.GetMapIndexByLevel(125));

        // Clearing mbCreate makes LoadPref rebuild the list with no map marked used.
        PlayerPrefs.SetInt("mbCreate", 0);
        dm.LoadPref();
        DataManager.miCurrentMap = 0;
        dm.UpdateUsed();
        DataManager.miCurrentMap = 2;
        dm.UpdateUsed();
        // With keys 0 and 2 used, the lowest unused key, 1, is picked.
        dm.MakeNewMapIndex();
        Assert.Equal(1, DataManager.miCurrentMap);
        Assert.StartsWith("Unused Key List : \n1, 3, 4, ", dm.GetUnUsedList());
        Assert.StartsWith("1 | 0 | 1 | 0 | ", dm.GetMapList());
        // false puts the used flags first and true puts them last.
        dm.SortUsedList(false);
        Assert.StartsWith("1 | 1 | 0 | ", dm.GetMapList());
        dm.SortUsedList(true);
        Assert.EndsWith("1 | \n1 | ", dm.GetMapList());
        // Marks the map picked above by its key, though the sort moved it.
        dm.UpdateUsed();
        dm.MakeNewMapIndex();
        Assert.Equal(3, DataManager.miCurrentMap);
        Assert.StartsWith("Unused Key List : \n3, 4, 5, ", dm.GetUnUsedList());

        // Once every map is used, any map may come next.
        PlayerPrefs.SetInt("mbCreate", 0);
        dm.LoadPref();
        for (DataManager.miCurrentMap = 0; DataManager.miCurrentMap < 121; DataManager.miCurrentMap++)
        {
            dm.UpdateUsed();
        }
        dm.MakeNewMapIndex();
        Assert.InRange(DataManager.miCurrentMap, 0, 120);
        Assert.Equal("Unused Key List : \n", dm.GetUnUsedList());
    }

    [Fact]
    public void UpdateRecordKeepsTheBestTimeAndReportsIt()
    {
        // Every level of stage 0 starts at 540000 ms, so the total changes only through level 5.
        PlayGames.GameService service = PlayGames.GameService.Instance;
        DataManager.miCurrentStage = 0;
        DataManager.miCurrentLevel = 5;
        for (int i = 0; i < 20; i++)
        {
            DataManager.playerData.stage[0, i] = 540000;
        }
        service.progress.Clear();

        dm.UpdateRecord(30000);
        Assert.Equal(30000, PlayerPrefs.GetInt("stage0_5", 0));
        // 19 × 540000 + 30000 = 10290000, also posted to the stage 1 leaderboard.
        Assert.Equal(19 * 540000 + 30000, dm.GetTotalTime(0));
        Assert.Equal(dm.GetTotalTime(0), service.scores["YOUR_LEADERBOARD_ID_STAGE_1"]);
        // A slower 40000 is not stored; a faster 20000 replaces the record and the leaderboard
        // score.
        dm.UpdateRecord(40000);
        Assert.Equal(30000, DataManager.playerData.stage[0, 5]);
        dm.UpdateRecord(20000);
        Assert.Equal(20000, DataManager.playerData.stage[0, 5]);
        Assert.Equal(dm.GetTotalTime(0), service.scores["YOUR_LEADERBOARD_ID_STAGE_1"]);
        // The mania achievement reaches 3 after three UpdateRecord calls.
        Assert.Equal(3, service.progress["YOUR_ACHIEVEMENT_ID_MANIA_1"]);
        Assert.Equal(1, service.progress["YOUR_ACHIEVEMENT_ID_RECORD_1"]);

        // Stage index 2 reports to the stage 3 leaderboard and record achievement.
        DataManager.miCurrentStage = 2;
        DataManager.playerData.stage[2, 5] = 540000;
        dm.UpdateRecord(10000);
        Assert.Equal(dm.GetTotalTime(2), service.scores["YOUR_LEADERBOARD_ID_STAGE_3"]);
        Assert.Equal(1, service.progress["YOUR_ACHIEVEMENT_ID_RECORD_3"]);
    }
}
