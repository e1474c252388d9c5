// Stand-in for the engine's social platform (UnityEngine.Social, UnityEngine.SocialPlatforms),
// which would sign in to the Google Play games service. That sign-in service is not rebuilt: the
// player signs in as the local player, answered on the next frame, no scores are kept on this
// machine, and the leaderboard and achievement screens are written to the player log.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        public static LocalUser localUser { get; } = new LocalUser();

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback) { callback(new IScore[0]); }

        public static Leaderboard CreateLeaderboard() { return new Leaderboard(); }

        public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard UI shown"); }

        public static void ShowAchievementsUI() { Debug.Log("Social: achievements UI shown"); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IScore { }

    public class LocalUser
    {
        public string userName { get; private set; }
        public string id { get; private set; }
        public bool underage { get { return false; } }

        public void Authenticate(Action<bool> callback)
        {
            userName = Environment.UserName;
            id = "local";
            Engine.answers.Add(() => callback(true));
        }
    }

    public class Leaderboard
    {
        public string id { get; set; }
    }
}
