// Stand-in for the Google Play Games service that MyGoogle wraps: the sign-in service is not
// rebuilt. It signs in at once, keeps scores and achievement progress in memory and records
// which screen it was asked to show.
using System.Collections.Generic;

namespace PlayGames
{
    public class GameService
    {
        public static GameService Instance = new GameService();

        public bool signedIn;
        public string shownScreen;
        public Dictionary<string, long> scores = new Dictionary<string, long>();
        public Dictionary<string, double> progress = new Dictionary<string, double>();

        public bool SignIn()
        {
            signedIn = true;
            return signedIn;
        }

        public void SignOut()
        {
            signedIn = false;
        }

        public void SubmitScore(string _board, long _score)
        {
            scores[_board] = _score;
        }

        public long GetScore(string _board)
        {
            long score;
            return scores.TryGetValue(_board, out score) ? score : 0;
        }

        public void ShowScreen(string _screen)
        {
            shownScreen = _screen;
        }

        public void SetProgress(string _achievement, double _value)
        {
            progress[_achievement] = _value;
        }

        public void Increment(string _achievement, int _steps)
        {
            double value;
            progress.TryGetValue(_achievement, out value);
            progress[_achievement] = value + _steps;
        }
    }
}
