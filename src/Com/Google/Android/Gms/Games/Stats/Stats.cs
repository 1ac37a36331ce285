/*
 * Loading player stats takes a client and a flag and returns a pending result. That result's type
 * adds getPlayerStats to the base Result status.
 */
namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats {
        Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
        Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
    }
}
