/*
 * Platform hook that creates the platform configuration and token clients, and fetches player
 * stats from a native API client pointer through a status callback.
 */
using System;

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;

    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(string playerId, bool reset);

        void GetPlayerStats(
            IntPtr apiClientPtr,
            Action<CommonStatusCodes, BasicApi.PlayerStats> callback);
    }
}
