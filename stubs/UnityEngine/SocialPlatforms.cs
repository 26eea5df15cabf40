// Stand-in for the Unity engine (UnityEngine, UnityEngine.SocialPlatforms): Social with a local user who is never signed in.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    internal sealed class LocalUser : ILocalUser
    {
        public string userName { get { return "Uninitialized"; } }
        public string id { get { return "0"; } }
        public bool authenticated { get { return false; } }

        // No game service on this machine: sign-in always answers failed.
        public void Authenticate(Action<bool> callback)
        {
            callback?.Invoke(false);
        }
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        static readonly ILocalUser user = new LocalUser();

        public static ILocalUser localUser { get { return user; } }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback?.Invoke(new IUserProfile[0]);
        }

        /// <summary>
        /// No score is sent anywhere. The callback runs at once with false, and ReportProgress
        /// below does the same.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            callback?.Invoke(false);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback?.Invoke(false);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("[Social] ShowLeaderboardUI: not signed in");
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("[Social] ShowAchievementsUI: not signed in");
        }
    }
}
