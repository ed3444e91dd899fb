namespace GooglePlayGames.BasicApi
{
    using UnityEngine;

    /// <summary>
    /// This enum specifies where to source a Quest/Event data fetch from,
    /// cache or network.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Uses cached data when it is present, otherwise the network.
        /// </summary>
        ReadCacheOrNetwork,
        /// <summary>
        /// Always fetches fresh data, skipping the cache.
        /// </summary>
        ReadNetworkOnly,
    }
}
