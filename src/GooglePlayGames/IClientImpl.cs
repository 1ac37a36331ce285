/*
 * Internal platform hooks that build the platform configuration and token clients, fetch player
 * stats through a native API client pointer with a status callback, and set popup gravity.
 */
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi.Nearby;
    using GooglePlayGames.Native.PInvoke;

    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration(
            PlayGamesClientConfiguration clientConfig);
        TokenClient CreateTokenClient(bool reset);
        void GetPlayerStats(System.IntPtr apiClientPtr,
                    System.Action<CommonStatusCodes, PlayerStats> callback);
        void SetGravityForPopups(System.IntPtr apiClient, Gravity gravity);
    }
}
