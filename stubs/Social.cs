// Stand-in for the Unity engine's Social API as the Play Games service backs it: the local user
// is signed in, and every achievement step and score reported is kept and printed. No service is
// reached. UnityEngine.SceneManagement is here too: src/ names it in a using line only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
        static readonly List<(string board, long score)> scores = new List<(string, long)>();

        public static LocalUser localUser { get; } = new LocalUser();

        /// <summary>Each achievement's progress, or for an incremental one its steps.</summary>
        public static IReadOnlyDictionary<string, double> Achievements { get { return achievements; } }

        public static IReadOnlyList<(string board, long score)> Scores { get { return scores; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            Engine.Print("[play games] " + achievementID + " " + progress + "%");
            callback(true);
        }

        internal static void Increment(string achievementID, int steps, Action<bool> callback)
        {
            achievements.TryGetValue(achievementID, out var total);
            achievements[achievementID] = total + steps;
            Engine.Print("[play games] " + achievementID + " +" + steps + " = " + (total + steps));
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add((board, score));
            Engine.Print("[play games] score " + score + " posted to " + board);
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Engine.Print("[play games] leaderboard:");
            foreach (var s in scores.OrderByDescending(s => s.score)) Engine.Print("[play games]   " + s.score + " " + s.board);
        }

        internal static void Clear()
        {
            achievements.Clear();
            scores.Clear();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get { return true; } }
    }
}

namespace UnityEngine.SceneManagement
{
    static class SceneManager { }
}
