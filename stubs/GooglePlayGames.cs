// Stand-in for the Play Games plug-in: its reports go to the Social stand-in (Social.cs), which
// keeps and prints them. GooglePlayGames.BasicApi is here only because src/ names it in a using
// line.
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Social.ReportProgress(achievementID, progress, callback);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            Social.Increment(achievementID, steps, callback);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    static class Unused { }
}
