// Stand-in for Unity's Social API (sign-in, leaderboards, achievements): a plain local service that signs the user in,
// keeps the scores and progress reported while signed in, and answers each call through its callback on the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated;
            public void Authenticate(Action<bool> callback) { Engine.NextFrame(() => { authenticated = true; callback(true); }); }
        }

        public static LocalUser localUser = new LocalUser();
        public static List<(string id, long score)> scores = new();
        public static List<(string id, double progress)> progress = new();
        public static string shownUI;

        static Social() { Engine.OnReset += () => { localUser = new LocalUser(); scores.Clear(); progress.Clear(); shownUI = null; }; }

        public static void ReportScore(long score, string board, Action<bool> callback) { Answer(callback, () => scores.Add((board, score))); }
        public static void ReportProgress(string id, double value, Action<bool> callback) { Answer(callback, () => progress.Add((id, value))); }

        private static void Answer(Action<bool> callback, Action keep)
        {
            bool ok = localUser.authenticated;
            if (ok)
                keep();
            Engine.NextFrame(() => callback(ok));
        }

        public static void ShowAchievementsUI() { shownUI = "achievements"; }
        public static void ShowLeaderboardUI() { shownUI = "leaderboard"; }
    }
}
