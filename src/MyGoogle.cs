/*
 * A lazily created singleton that forwards sign-in, leaderboard and achievement requests to the
 * Play Games GameService singleton and keeps DataManager in step. Sign-in and sign-out both store
 * the login flag in DataManager and save the preferences at once. GetUserScore copies the fixed
 * leaderboard's score into DataManager.mlUserScore instead of returning it.
 */
using PlayGames;

/// <summary>
/// The game's wrapper over the Google Play Games service: sign-in, leaderboards and achievements.
/// </summary>
public class MyGoogle
{
    public static MyGoogle Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MyGoogle();
            }
            return instance;
        }
    }
    private static MyGoogle instance = null;

    const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    public void StartLogin()
    {
        // SignIn's result becomes the login flag, so a refused sign-in saves false.
        DataManager.mbLogined = GameService.Instance.SignIn();
        DataManager.Instance.SavePref();
    }

    public void LogOut()
    {
        GameService.Instance.SignOut();
        DataManager.mbLogined = false;
        DataManager.Instance.SavePref();
    }

    public void OpenLeaderBoard(string _id)
    {
        // The screen is named "leaderboard " followed by the id, while the overload without an id
        // asks for "leaderboards".
        GameService.Instance.ShowScreen("leaderboard " + _id);
    }

    /// <summary>
    /// Shows every leaderboard.
    /// </summary>
    public void OpenLeaderBoard()
    {
        GameService.Instance.ShowScreen("leaderboards");
    }

    public void GetUserScore()
    {
        DataManager.mlUserScore = GameService.Instance.GetScore(LEADERBOARD_ID);
    }

    public void ShowAchievements()
    {
        GameService.Instance.ShowScreen("achievements");
    }

    public void AchievementReportProgress(string _id, double _value)
    {
        GameService.Instance.SetProgress(_id, _value);
    }

    public void AchievementIncrement(string _id, int _steps)
    {
        GameService.Instance.Increment(_id, _steps);
    }

    public void SetLeaderboard(string _id, long _score)
    {
        GameService.Instance.SubmitScore(_id, _score);
    }
}
