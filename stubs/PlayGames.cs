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
    // The platform in use until another is activated, each with its own user. What a signed-out
    // user asks is dropped (callback false), as the real services do.
    public class Local
    {
        public LocalUser localUser { get; } = new LocalUser();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok) Social.Record($"social: score {score} to {board}");
            callback?.Invoke(ok);
        }

        public void ShowLeaderboardUI()
        {
            if (localUser.authenticated) Social.Record("social: leaderboard");
        }

        public void ShowAchievementsUI()
        {
            if (localUser.authenticated) Social.Record("social: achievements");
        }
    }

    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            SignIn();
            callback?.Invoke(true);
        }

        public void Authenticate(Action<bool, string> callback)
        {
            SignIn();
            callback?.Invoke(true, "");
        }

        void SignIn()
        {
            if (authenticated) return;
            authenticated = true;
            Social.Record("social: signed in");
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        // Tests: every line the social stand-ins recorded, in order.
        public static List<string> Reported = new List<string>();

        static Local s_active;
        internal static Local Active { get => s_active ??= new Local(); set => s_active = value; }

        public static LocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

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

        public static bool DebugLogEnabled;

        PlayGamesPlatform() { }

        public static PlayGamesPlatform Instance => s_instance ??= new PlayGamesPlatform();
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) => s_instance ??= new PlayGamesPlatform();

        // Makes Play Games the platform behind UnityEngine.Social.
        public static void Activate() => UnityEngine.Social.Active = Instance;

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            bool ok = localUser.authenticated;
            if (ok) UnityEngine.Social.Record($"social: achievement {achievementID} {progress.ToString(CultureInfo.InvariantCulture)}");
            callback?.Invoke(ok);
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
        PlayGamesClientConfiguration() { }

        public class Builder
        {
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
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
