/*
 * Runs one level of the game under .NET from the command line. It reads a stage and a level index,
 * builds the objects kept across scenes, and then builds in turn the stage scene's level button,
 * the Game scene and the clear popup, printing what each step leaves behind. Time moves only
 * through Engine.Frame, in quarter-second steps. The closing lines print what the engine and
 * service classes recorded along the way: the scene requested, submitted scores, clips played,
 * links opened and Android calls.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: it builds the objects of the scenes that Unity would load and
/// runs their frames. Usage: STAGE LEVEL.
/// </summary>
class Program
{
    static Text NewText(string _name)
    {
        return new GameObject(_name).AddComponent<Text>();
    }

    static void Main(string[] args)
    {
        // Both indexes count from zero and end up indexing PlayerData's stage[3, 100], so stage
        // must be 0 to 2 and level 0 to 99. A missing or non-numeric argument throws before
        // anything is built.
        int stage = int.Parse(args[0]);
        int level = int.Parse(args[1]);
        // WWW reads its files under the folder that WWW_ROOT names and reports an error when the
        // variable is unset. An unset variable therefore falls back to the settings folder beside
        // the build output, and a value already set is kept.
        if (Environment.GetEnvironmentVariable("WWW_ROOT") == null)
        {
            Environment.SetEnvironmentVariable("WWW_ROOT", Path.Combine(AppContext.BaseDirectory, "settings"));
        }

        // The objects kept across scenes.
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        // enumSound values index this array, so BUTTON (0) is effect0. These names are what the
        // closing Sounds line prints.
        sound.sndEffect = Enumerable.Range(0, 8).Select(i => new AudioClip { name = "effect" + i }).ToArray();
        sound.sndBgm = Enumerable.Range(0, 3).Select(i => new AudioClip { name = "bgm" + i }).ToArray();
        sound.bgmPlayer = new GameObject("BgmPlayer");
        sound.bgmPlayer.AddComponent<AudioSource>();
        new GameObject("ADInfo").AddComponent<ADInfo>();
        GameObject background = new GameObject("Background");
        background.AddComponent<Renderer>();
        background.AddComponent<BgScroll>();
        new GameObject("UModule").AddComponent<UModule>();

        // Preferences are loaded first, ahead of every read of DataManager's stored data below.
        DataManager.Instance.LoadPref();
        DataManager.miCurrentStage = stage;

        // The Stage scene: the level's button with its stored record, pressed.
        ButtonLevel button = new GameObject("ButtonLevel").AddComponent<ButtonLevel>();
        button.objLock = new GameObject("Lock");
        button.objColor = new[] { new GameObject("Color0"), new GameObject("Color1"), new GameObject("Color2") };
        button.txtLevel = NewText("Level");
        button.txtRecord = NewText("Record");
        // The button gets this stage and level's stored best time, in milliseconds as PlayerData
        // keeps it.
        button.Init(level, DataManager.playerData.stage[stage, level], true);
        Console.WriteLine("Level button : " + button.txtLevel.text + "  record " + button.txtRecord.text);
        button.Selected();
        // LoadScene only records the name, so no scene switches here; the next lines build the
        // Game scene themselves.
        Console.WriteLine("Scene : " + SceneManager.requestedScene);

        // The Game scene.
        GameObject brick = new GameObject("Brick");
        // Blocks requires a SpriteRenderer, so AddComponent attaches one first. This object then
        // serves as the brick prefab that map.pfBricks points to.
        brick.AddComponent<Blocks>();
        // AddComponent on an active object runs Awake at once, before the fields below are set.
        // Start, in the first Frame, is the first message that sees them.
        MapGenerator map = new GameObject("MapGenerator").AddComponent<MapGenerator>();
        map.pfBricks = brick;
        map.txtDebug = NewText("Debug");
        map.miStage = stage;
        new GameObject("Game").AddComponent<Game>().mapGenerator = map;
        // The first frame sends Start to every awake behaviour built so far. Game.Start stores the
        // best record, counts the play and takes Time.time (0.25 with timeScale 1) as its start.
        Engine.Frame(0.25f);
        Console.WriteLine(map.txtDebug.text);
        // Eighty more quarter-second frames bring Time.time to 20.25, so Game.GetRecord would now
        // give (20.25 - 0.25) * 1000 = 20000 ms.
        for (int i = 0; i < 80; i++)
        {
            Engine.Frame(0.25f);
        }

        // The level is cleared: the clear popup opens.
        GameObject popup = new GameObject("PopClear");
        // The popup stays inactive while its fields are filled, because AddComponent on an
        // inactive object sends no Awake. SetActive(true) below then sends Awake and OnEnable once
        // the text fields exist.
        popup.SetActive(false);
        PopClear popClear = popup.AddComponent<PopClear>();
        popClear.txtCelebrate = NewText("Celebrate");
        popClear.objBest = new GameObject("Best");
        popClear.txtRecord = NewText("Record");
        popClear.txtLevel = NewText("Level");
        popup.SetActive(true);
        Console.WriteLine("Clear : " + popClear.txtCelebrate.text + "  record " + popClear.txtRecord.text
            + (popClear.objBest.activeSelf ? "  BEST" : "") + "  " + popClear.txtLevel.text);
        popClear.BtnPlayNext();

        Console.WriteLine("Scene : " + SceneManager.requestedScene);
        Console.WriteLine("Scores : " + string.Join(", ", PlayGames.GameService.Instance.scores.Select(kv => kv.Key + " " + kv.Value)));
        // This reads the AudioSource on SoundManager's own object, not the BgmPlayer's. played
        // lists every clip passed to PlayOneShot or Play, in order.
        Console.WriteLine("Sounds : " + string.Join(", ", sound.GetComponent<AudioSource>().played.Select(c => c.name)));
        Console.WriteLine("URLs opened : " + string.Join(", ", Application.openedURLs));
        // Counts every bridge call made during the run, constructors included.
        Console.WriteLine("Android calls : " + AndroidJavaObject.calls.Count);
    }
}
