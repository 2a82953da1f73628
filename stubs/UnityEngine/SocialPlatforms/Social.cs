// Stand-in for Unity's UnityEngine.Social and UnityEngine.SocialPlatforms.ILocalUser: a local platform.
// The local user signs in at once; scores and achievement progress are kept in memory (Scores,
// Progress) and printed; the leaderboard and achievement screens only print a line.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// What was reported, by leaderboard id and by achievement id (not Unity API: for the start and tests).
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        public static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

        static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Scores[board] = score;
            Debug.Log("Social: score " + score + " reported to " + board);
            if (callback != null) callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Progress[achievementID] = progress;
            Debug.Log("Social: achievement " + achievementID + " at " + progress + "%");
            if (callback != null) callback(true);
        }

        public static void ShowLeaderboardUI() { Debug.Log("Social: leaderboard shown"); }
        public static void ShowAchievementsUI() { Debug.Log("Social: achievements shown"); }

        sealed class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("Social: local user signed in");
                callback(true);
            }
        }
    }
}
