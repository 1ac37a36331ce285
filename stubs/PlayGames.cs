// Stands in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms) and the
// Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform, BasicApi configuration) as
// GameCenterManager uses them: a local user that signs in at once; scores, achievements and the
// leaderboard/achievement screens are recorded in Social.Reported and printed. Also the empty types
// that the interface files under src/GooglePlayGames and src/Com name.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
        void Authenticate(Action<bool, string> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }

    // The platform in use until another is activated. What a signed-out user asks is dropped
    // (callback false), as the real services do.
    public class Local : ISocialPlatform
    {
        readonly LocalUser m_user = new LocalUser();
        public ILocalUser localUser { get { return m_user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = m_user.authenticated;
            if (ok) Social.Record($"social: score {score} to {board}");
            if (callback != null) callback(ok);
        }

        public void ShowLeaderboardUI()
        {
            if (m_user.authenticated) Social.Record("social: leaderboard");
        }

        public void ShowAchievementsUI()
        {
            if (m_user.authenticated) Social.Record("social: achievements");
        }

        class LocalUser : ILocalUser
        {
            bool m_authenticated;
            public bool authenticated { get { return m_authenticated; } }

            public void Authenticate(Action<bool> callback)
            {
                SignIn();
                if (callback != null) callback(true);
            }

            public void Authenticate(Action<bool, string> callback)
            {
                SignIn();
                if (callback != null) callback(true, "");
            }

            void SignIn()
            {
                if (m_authenticated) return;
                m_authenticated = true;
                Social.Record("social: signed in");
            }
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        // Tests: every line the social stand-ins recorded, in order.
        public static List<string> Reported = new List<string>();

        static ISocialPlatform s_active;
        public static ISocialPlatform Active
        {
            get { return s_active ?? (s_active = new Local()); }
            set { s_active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

        internal static void Record(string line)
        {
            Reported.Add(line);
            Engine.Print(line);
        }

        // Signs out: forgets the active platform and Play Games' instance, clears Reported.
        internal static void Reset()
        {
            s_active = null;
            GooglePlayGames.PlayGamesPlatform.Forget();
            Reported.Clear();
        }
    }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform s_instance;
        readonly PlayGamesClientConfiguration m_config;

        public static bool DebugLogEnabled;

        PlayGamesPlatform(PlayGamesClientConfiguration config) { m_config = config; }

        public static PlayGamesPlatform Instance
        {
            get { return s_instance ?? (s_instance = new PlayGamesPlatform(new PlayGamesClientConfiguration())); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (s_instance == null) s_instance = new PlayGamesPlatform(configuration);
        }

        // Makes Play Games the platform behind UnityEngine.Social.
        public static PlayGamesPlatform Activate()
        {
            UnityEngine.Social.Active = Instance;
            return Instance;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok) UnityEngine.Social.Record($"social: achievement {achievementID} {progress.ToString(CultureInfo.InvariantCulture)}");
            if (callback != null) callback(ok);
        }

        internal static void Forget() { s_instance = null; }
    }

    // Named by src/GooglePlayGames/IClientImpl.cs only.
    public interface TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        internal PlayGamesClientConfiguration() { }

        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }

    // Named by the interface files under src/GooglePlayGames only.
    public enum CommonStatusCodes { }
    public enum ResponseStatus { }
    public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public class EndpointDetails { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

// Named by the interface files under src/Com only.
namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient { }
    public class Status { }
    public interface PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}
