/*
 * Drives scene components by building their GameObjects by hand and setting the public fields a
 * scene would wire. Host.Frames then advances time so Start and Update run. Results are read from
 * UI texts, active flags, transforms, private fields via Host.Get, and the scene name kept in
 * SceneManager.requestedScene. The helpers set DataManager's static stage and level first, because
 * the components read them as they start.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests
{
    public SceneTests()
    {
        Host.Start();
        // Turned on here because the sound test counts played clips and switches effects off
        // partway through.
        DataManager.mbEffect = true;
    }

    /// <summary>
    /// The stage is set before Init because the button's color and text rotation depend on it;
    /// 83456 ms is the record shown.
    /// </summary>
    static ButtonLevel NewButton(int _stage, int _idx, bool _open)
    {
        DataManager.miCurrentStage = _stage;
        ButtonLevel button = new GameObject("ButtonLevel").AddComponent<ButtonLevel>();
        button.objLock = new GameObject("Lock");
        button.objColor = new[] { new GameObject("Color0"), new GameObject("Color1"), new GameObject("Color2") };
        button.txtLevel = Host.NewText();
        button.txtRecord = Host.NewText();
        button.Init(_idx, 83456, _open);
        return button;
    }

    /// <summary>
    /// One frame lets the generator build the current level from the brick prefab.
    /// </summary>
    static MapGenerator NewMap(int _stage, int _level)
    {
        DataManager.miCurrentStage = _stage;
        DataManager.miCurrentLevel = _level;
        GameObject brick = new GameObject("Brick");
        brick.AddComponent<Blocks>();
        MapGenerator map = new GameObject("MapGenerator").AddComponent<MapGenerator>();
        map.pfBricks = brick;
        map.txtDebug = Host.NewText();
        map.miStage = _stage;
        Host.Frames(1);
        return map;
    }

    /// <summary>
    /// listBricks is private, so it is read by reflection.
    /// </summary>
    static int BrickCount(MapGenerator _map)
    {
        return ((ArrayList)Host.Get(_map, "listBricks")).Count;
    }

    // Plays the level for _seconds, then opens the clear popup as the game does.
    static PopClear ClearLevel(int _stage, int _level, int _seconds)
    {
        MapGenerator map = NewMap(_stage, _level);
        new GameObject("Game").AddComponent<Game>().mapGenerator = map;
        // Each frame is 0.25 s, so _seconds × 4 frames give that much play time, plus one frame
        // for setup.
        Host.Frames(1 + _seconds * 4);
        GameObject popup = new GameObject("PopClear");
        popup.SetActive(false);
        PopClear pop = popup.AddComponent<PopClear>();
        pop.txtCelebrate = Host.NewText();
        pop.objBest = new GameObject("Best");
        pop.txtRecord = Host.NewText();
        pop.txtLevel = Host.NewText();
        // The popup is activated only after its fields are assigned, so its activation sees them.
        popup.SetActive(true);
        return pop;
    }

    [Fact]
    public void ButtonLevelShowsOpenLockedAndTurnedLevels()
    {
        // Index 4 shows "5", and 83456 ms reads "1:23.456"; stage 0 uses the first color object.
        ButtonLevel open = NewButton(0, 4, true);
        Assert.Equal("5", open.txtLevel.text);
        Assert.Equal("1:23.456", open.txtRecord.text);
        Assert.Equal(Color.black, open.txtLevel.color);
        Assert.False(open.objLock.activeSelf);
        Assert.Equal(new[] { true, false, false }, open.objColor.Select(o => o.activeSelf));

        // A locked button on stage 2 shows no level, "9:00.000" as its record, its lock, and the
        // third color object.
        ButtonLevel locked = NewButton(2, 4, false);
        Assert.Equal("", locked.txtLevel.text);
        Assert.Equal("9:00.000", locked.txtRecord.text);
        Assert.True(locked.objLock.activeSelf);
        Assert.Equal(new[] { false, false, true }, locked.objColor.Select(o => o.activeSelf));

        // On stage 1, index 26 is turned -90°, while index 52 on stage 1 and index 30 on stage 0
        // are not turned.
        Assert.Equal(Quaternion.Euler(0, 0, -90), NewButton(1, 26, true).txtLevel.rectTransform.rotation);
        Assert.Equal(Quaternion.Euler(0, 0, 0), NewButton(1, 52, true).txtLevel.rectTransform.rotation);
        Assert.Equal(Quaternion.Euler(0, 0, 0), NewButton(0, 30, true).txtLevel.rectTransform.rotation);
    }

    [Fact]
    public void SelectedStartsOnlyAnOpenLevel()
    {
        SceneManager.requestedScene = null;
        // A locked level requests no scene; an open one requests Game and sets the current level.
        NewButton(0, 6, false).Selected();
        Assert.Null(SceneManager.requestedScene);
        NewButton(0, 6, true).Selected();
        Assert.Equal("Game", SceneManager.requestedScene);
        Assert.Equal(6, DataManager.miCurrentLevel);
    }

    [Fact]
    public void MapGeneratorPlacesTheLevelsBricks()
    {
        MapGenerator map = NewMap(0, 7);
        int[] cells = PatternLoader.Instance().GetMapData();
        // The map has 460 cells, 20 rows of 23; each non-zero cell becomes a brick, in cell order.
        int[] placed = Enumerable.Range(0, 460).Where(i => cells[i] != 0).ToArray();
        ArrayList bricks = (ArrayList)Host.Get(map, "listBricks");
        Assert.Equal(placed.Length, bricks.Count);
        Assert.Contains(-1, cells);
        Assert.StartsWith("Map Index : 0, 7\nTotal Block : " + placed.Length + "\n", map.txtDebug.text);
        for (int k = 0; k < placed.Length; k++)
        {
            GameObject brick = (GameObject)bricks[k];
            int i = placed[k];
            Assert.Same(map.transform, brick.transform.parent);
            // Cell 47 (row 2, column 1) sits at x = -2.814 + 0.256 = -2.558 and y = 3.56 - 0.5 =
            // 3.06.
            Assert.Equal(-2.814f + 0.256f * (i % 23), brick.transform.position.x, 4);
            Assert.Equal(3.56f - 0.25f * (i / 23), brick.transform.position.y, 4);
            Sprite sprite = brick.GetComponent<SpriteRenderer>().sprite;
            // Positive cells use sprites block1 to block5, capped at 5; negative cells such as -1
            // still get a brick but no sprite.
            Assert.Equal(cells[i] > 0 ? "block" + System.Math.Min(cells[i], 5) : null, sprite == null ? null : sprite.name);
        }
    }

    [Fact]
    public void MapGeneratorButtonsStayInTheStageAndExitOnASecondPress()
    {
        MapGenerator map = NewMap(2, 0);
        // Left at level 0 stays at 0, and Right from 18 stops at 19.
        map.ButtonLeft();
        Assert.Equal(0, DataManager.miCurrentLevel);
        map.ButtonRight();
        Assert.StartsWith("Map Index : 2, 1", map.txtDebug.text);
        DataManager.miCurrentLevel = 18;
        map.ButtonRight();
        map.ButtonRight();
        Assert.Equal(19, DataManager.miCurrentLevel);
        // The bricks are rebuilt to match the new level's map.
        Assert.Equal(PatternLoader.Instance().GetMapData().Count(c => c != 0), BrickCount(map));

        SceneManager.requestedScene = null;
        map.ButtonExit();
        // 24 frames are 6 s; the second press after that does not leave, and an Escape in the next
        // frame then requests Stage.
        Host.Frames(24);
        map.ButtonExit();
        Assert.Null(SceneManager.requestedScene);
        Host.Frames(1, KeyCode.Escape);
        Assert.Equal("Stage", SceneManager.requestedScene);
    }

    [Fact]
    public void PopClearShowsTheRecordAndTheNextLevel()
    {
        // mbReviewed set to true keeps the Review scene out of this test.
        DataManager.mbReviewed = true;
        // 20 s beats the stored 540000 ms, so the best marker shows and 20000 is stored.
        DataManager.playerData.stage[0, 4] = 540000;
        int plays = DataManager.miPlayCount;
        PopClear pop = ClearLevel(0, 4, 20);
        Assert.Equal(plays + 1, DataManager.miPlayCount);
        Assert.Equal("0:20.000", pop.txtRecord.text);
        Assert.True(pop.objBest.activeSelf);
        Assert.Equal(20000, DataManager.playerData.stage[0, 4]);
        // Next is level index 5, shown one-based as 6, and the generator has already moved to map
        // 0, 5.
        Assert.Equal("NEXT : EASY - 6", pop.txtLevel.text);
        Assert.NotEmpty(pop.txtCelebrate.text);
        Assert.StartsWith("Map Index : 0, 5", Game.instance.mapGenerator.txtDebug.text);
        Assert.Equal(PatternLoader.Instance().GetMapData().Count(c => c != 0), BrickCount(Game.instance.mapGenerator));
        pop.BtnPlayNext();
        Assert.Equal("Game", SceneManager.requestedScene);

        // The same 20 s no longer beats the stored 20000, so no best marker.
        Assert.False(ClearLevel(0, 4, 20).objBest.activeSelf);
    }

    [Fact]
    public void PopClearButtonsChooseTheScene()
    {
        DataManager.mbReviewed = false;
        // Level 59 is the last on stage 1: the level stays at 59 and Next leads back to Stage.
        PopClear last = ClearLevel(1, 59, 1);
        Assert.Equal(59, DataManager.miCurrentLevel);
        last.BtnPlayNext();
        Assert.Equal("Stage", SceneManager.requestedScene);

        // Without a review, levels 2 and 9 lead to Review and level 10 leads to Game.
        ClearLevel(0, 2, 1).BtnPlayNext();
        Assert.Equal("Review", SceneManager.requestedScene);
        ClearLevel(0, 9, 1).BtnPlayNext();
        Assert.Equal("Review", SceneManager.requestedScene);
        ClearLevel(0, 10, 1).BtnPlayNext();
        Assert.Equal("Game", SceneManager.requestedScene);

        PopClear pop = ClearLevel(2, 5, 1);
        // Retry restores stage 2, level 5, even after miCurrentStage was changed.
        DataManager.miCurrentStage = 0;
        pop.BtnRetry();
        Assert.Equal(2, DataManager.miCurrentStage);
        Assert.Equal(5, DataManager.miCurrentLevel);
        Assert.Equal("Game", SceneManager.requestedScene);
        pop.BtnMain();
        Assert.Equal("Stage", SceneManager.requestedScene);
    }

    [Fact]
    public void PopSettingPicksMusicAndSpeed()
    {
        DataManager.miBGMIndex = 1;
        DataManager.miSpeedIndex = 2;
        GameObject obj = new GameObject("PopSetting");
        obj.SetActive(false);
        PopSetting pop = obj.AddComponent<PopSetting>();
        pop.togglePlay1 = new GameObject("Toggle1").AddComponent<Toggle>();
        pop.togglePlay2 = new GameObject("Toggle2").AddComponent<Toggle>();
        pop.togglePlay3 = new GameObject("Toggle3").AddComponent<Toggle>();
        pop.speedSlider = new GameObject("Slider").AddComponent<Slider>();
        // Activation reads BGM index 1 into the second toggle and speed index 2 into the slider.
        obj.SetActive(true);
        Assert.True(pop.togglePlay2.isOn);
        Assert.Equal(2f, pop.speedSlider.value);

        AudioSource bgm = Host.sound.bgmPlayer.GetComponent<AudioSource>();
        pop.togglePlay2.isOn = false;
        pop.togglePlay3.isOn = true;
        // With false nothing changes; with true the third toggle's music, index 2, plays.
        pop.ActivateTogglePlay(false);
        Assert.Equal(1, DataManager.miBGMIndex);
        pop.ActivateTogglePlay(true);
        Assert.Equal(2, DataManager.miBGMIndex);
        Assert.Equal("bgm2", bgm.clip.name);
        int played = bgm.played.Count;
        // Picking the music already chosen does not play it again.
        pop.ActivateTogglePlay(true);
        Assert.Equal(played, bgm.played.Count);

        // 4.7 is stored as speed index 4.
        pop.speedSlider.value = 4.7f;
        pop.SpeedChanged();
        Assert.Equal(4, PlayerPrefs.GetInt("miSpeedIndex", 0));
        // Closing stores the BGM index and hides the popup.
        pop.ButtonColse();
        Assert.Equal(2, PlayerPrefs.GetInt("miBGMIndex", 0));
        Assert.False(obj.activeSelf);
        pop.ButtonCredit();
        Assert.Equal("http://www.jewelbeat.com", Application.openedURLs.Last());
    }

    [Fact]
    public void PopInfoCloses()
    {
        GameObject obj = new GameObject("PopInfo");
        obj.AddComponent<PopInfo>().ButtonClose();
        Assert.False(obj.activeSelf);
    }

    [Fact]
    public void SoundManagerKeepsOneInstanceAndPlays()
    {
        // A second SoundManager leaves the first as Instance.
        new GameObject("SoundManager").AddComponent<SoundManager>();
        Assert.Same(Host.sound, SoundManager.Instance);

        AudioSource source = Host.sound.GetComponent<AudioSource>();
        source.played.Clear();
        // Starts the sequence at effect0.
        Host.Set(Host.sound, "miSequence", 0);
        Host.sound.PlayButton();
        Host.sound.PlayEffect(enumSound.BUTTON);
        for (int i = 0; i < 9; i++)
        {
            Host.sound.PlaySequence();
        }
        DataManager.mbEffect = false;
        Host.sound.PlayButton();
        Host.sound.PlaySequence();
        DataManager.mbEffect = true;
        // Both button sounds play effect0, nine sequence steps wrap after the 8 clips (0 to 7,
        // then 0), and nothing plays while effects are off; Substring(6) drops "effect".
        Assert.Equal("0 0 0 1 2 3 4 5 6 7 0", string.Join(" ", source.played.Select(c => c.name.Substring(6))));

        AudioSource bgm = Host.sound.bgmPlayer.GetComponent<AudioSource>();
        DataManager.miBGMIndex = 0;
        Host.sound.PlayBGM();
        Assert.True(bgm.isPlaying);
        Assert.Equal("bgm0", bgm.clip.name);
    }

    [Fact]
    public void BgScrollKeepsOneInstanceWithinItsSpeeds()
    {
        GameObject obj = new GameObject("Background");
        obj.AddComponent<Renderer>();
        BgScroll scroll = obj.AddComponent<BgScroll>();
        // A second BgScroll leaves the first as Instance.
        new GameObject("Background").AddComponent<BgScroll>();
        Assert.Same(scroll, BgScroll.Instance);

        for (int i = 0; i < 120; i++)
        {
            scroll.SpeedUp();
        }
        // 120 steps reach the upper limit 5 and then the lower limit 0.05.
        Assert.Equal(5f, scroll.ScrollSpeed);
        for (int i = 0; i < 120; i++)
        {
            scroll.SpeedDown();
        }
        Assert.Equal(0.05f, scroll.ScrollSpeed);

        scroll.ScrollSpeed = 0.5f;
        // Two 0.25 s frames at speed 0.5 move the texture offset by 0.5 × 0.5 = 0.25.
        Host.Frames(2);
        Assert.Equal(0.25f, obj.GetComponent<Renderer>().material.mainTextureOffset.y, 4);
    }

    [Fact]
    public void BtnTouchShrinksWhilePressed()
    {
        GameObject obj = new GameObject("Button");
        obj.transform.localScale = new Vector3(2, 1, 1);
        BtnTouch touch = obj.AddComponent<BtnTouch>();
        // Touch down scales to 90%, so (2, 1) becomes (1.8, 0.9); touch up restores the original
        // scale.
        Host.Send(touch, "OnTouchDown");
        Assert.Equal(new Vector3(1.8f, 0.9f), obj.transform.localScale);
        Host.Send(touch, "OnTouchUp");
        Assert.Equal(new Vector3(2, 1), obj.transform.localScale);
    }
}
