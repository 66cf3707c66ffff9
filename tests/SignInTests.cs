/*
 * xUnit tests that press the button handlers of Menu, PopClear and NativeMgr and check what they
 * leave behind in GameService.Instance, PlayerPrefs, Application.openedURLs and the Android call
 * log. Each test notes AndroidJavaObject.calls.Count before acting, then reads only later entries
 * through Host.Calls.
 */
using System.Linq;
using PlayGames;
using UnityEngine;
using Xunit;

public class SignInTests
{
    /// <summary>
    /// Shared singleton whose shownScreen and progress fields are read after each button press.
    /// </summary>
    GameService service = GameService.Instance;

    /// <summary>
    /// xUnit builds a new instance for every test, so Host.Start runs once before each test.
    /// </summary>
    public SignInTests()
    {
        Host.Start();
    }

    [Fact]
    public void MenuSignInButtons()
    {
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.BtnLogin();
        Assert.Equal(1, PlayerPrefs.GetInt("mbLogined", 0));
        menu.BtnLogout();
        Assert.False(DataManager.mbLogined);
        Assert.Equal(0, PlayerPrefs.GetInt("mbLogined", 1));

        MyGoogle.Instance.SetLeaderboard("YOUR_LEADERBOARD_ID", 4321);
        menu.BtnLeaderboard();
        Assert.Equal("leaderboard YOUR_LEADERBOARD_ID", service.shownScreen);
        Assert.Equal(4321, DataManager.mlUserScore);
        menu.BtnAchievment();
        Assert.Equal("achievements", service.shownScreen);
        menu.BtnAchIncrease();
        menu.BtnAchIncrease();
        Assert.Equal(2, service.progress["YOUR_ACHIEVEMENT_ID"]);
        menu.BtnAchReport();
        Assert.Equal(0, service.progress["YOUR_ACHIEVEMENT_ID"]);

        menu.BtnPromition();
        Assert.Equal("market://details?id=YOUR_APP_ID", Application.openedURLs.Last());
        // Marking the log length here keeps calls logged by earlier steps or tests out of the
        // ShowToast lookup.
        int from = AndroidJavaObject.calls.Count;
        menu.BtnToast();
        Assert.Equal("Toast Test", Host.Calls("ShowToast", from).Single()[2]);
    }

    [Fact]
    public void PopClearSharesRatesAndShowsBoards()
    {
        GameObject popup = new GameObject("PopClear");
        popup.SetActive(false);
        PopClear pop = popup.AddComponent<PopClear>();
        int from = AndroidJavaObject.calls.Count;
        pop.BtnLeaderBoard();
        Assert.Equal("leaderboards", service.shownScreen);
        pop.BtnShare();
        // The share text must begin with translated string 11, then a space and the store link; it
        // is element 3 of the last putExtra call.
        Assert.StartsWith(TransLoader.Instance().GetStringAtIndex(11) + " https://play.google.com/store/apps/details?id=", (string)Host.Calls("putExtra", from).Last()[3]);
        Assert.Single(Host.Calls("createChooser", from));
        Assert.Single(Host.Calls("startActivity", from));
        pop.BtnRate();
        Assert.StartsWith("market://details?id=", Application.openedURLs.Last());
        pop.BtnMore();
        Assert.StartsWith("market://search?q=pub:", Application.openedURLs.Last());
    }

    [Fact]
    public void NativeMgrSchedulesAlarmsThroughThePlugin()
    {
        NativeMgr native = new GameObject("NativeMgr").AddComponent<NativeMgr>();
        int from = AndroidJavaObject.calls.Count;
        native.Init();
        native.SetAlarmThreeDays("Come back");
        native.RegistAlarmWeek123();
        native.SetAlarm("Hello", 7, 60);
        native.RemoveAlarm(7);
        native.StopAllSchedule();
        // Delays are in seconds: 86400 is one day, so 259200 is three days. 604800, 1209600 and
        // 1814400 are one, two and three weeks. The final 60 comes from SetAlarm.
        Assert.Equal(new[] { 86400, 172800, 259200, 604800, 1209600, 1814400, 60 }, Host.Calls("StartAlarm", from).Select(c => (int)c[6]));
        Assert.Equal("Come back", Host.Calls("StartAlarm", from)[0][5]);
        // Three cancels are expected, and the middle call carries one more argument than the other
        // two.
        Assert.Equal(new[] { 2, 3, 2 }, Host.Calls("CancelAlarm", from).Select(c => c.Length));

        Assert.False(native.ExistBackKey());
        native.SetPlusOneButton();
        Assert.Equal("https://play.google.com/store/apps/details?id=YOUR_APP_ID", Host.Calls("CreatePlusButton", from).Single()[2]);
    }
}
