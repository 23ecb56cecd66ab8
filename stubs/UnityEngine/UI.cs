// Stand-in for Unity's UI (Text, Image, Button) and Social with its local platform.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    // a click calls method on target, as the editor's On Click list does
    public class Button : Behaviour
    {
        public bool interactable = true;
        public MonoBehaviour target;
        public string method;
        public object[] args;

        public void Click()
        {
            if (gameObject.activeInHierarchy && interactable)
            {
                target.Send(method, args);
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    // Unity's local platform, used when no online one answers
    public static class Social
    {
        public static ILocalUser localUser = new LocalUser();
        public static bool online = true;       // false: reports fail, as with no network
        static List<string> achievements = new List<string>(), scores = new List<string>();

        class LocalUser : ILocalUser
        {
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("Social: local player signed in");
                callback(true);
            }
        }

        internal static void Reset()
        {
            achievements.Clear();
            scores.Clear();
            online = true;
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (online)
            {
                achievements.Add(achievementID + " " + progress);
                Debug.Log("Social: achievement " + achievementID + " " + progress);
            }
            callback(online);
        }

        /// <summary>
        /// Scores, unlike achievements, ignore online: each one is recorded and called back with
        /// true.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add(board + " " + score);
            Debug.Log("Social: score " + board + " " + score);
            callback(true);
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social: achievements [" + string.Join(", ", achievements) + "]");
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: leaderboard [" + string.Join(", ", scores) + "]");
        }
    }
}
