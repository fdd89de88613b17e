// Stands in for the Google Play Games plugin's PlayGamesPlatform: a local player, scores and achievements kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        /// <summary>Best score per leaderboard id.</summary>
        public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        /// <summary>Last progress (0-100) per achievement id.</summary>
        public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();

        /// <summary>Each ShowLeaderboardUI call: the board id, or "" for the list of all boards.</summary>
        public readonly List<string> LeaderboardsShown = new List<string>();

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            user.id = "local-player";
            user.userName = "Player";
            if (callback != null) callback(true);
        }

        public bool IsAuthenticated()
        {
            return user.id != string.Empty;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!Scores.TryGetValue(board, out best) || score > best) Scores[board] = score;
            if (callback != null) callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Achievements[achievementID] = progress;
            if (callback != null) callback(true);
        }

        public void ShowLeaderboardUI()
        {
            LeaderboardsShown.Add(string.Empty);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            LeaderboardsShown.Add(leaderboardId);
        }
    }

    /// <summary>The signed-in player; empty id and name until Authenticate.</summary>
    public class PlayGamesLocalUser : ILocalUser
    {
        public string id { get; internal set; } = string.Empty;

        public string userName { get; internal set; } = string.Empty;
    }
}
