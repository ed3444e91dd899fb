using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.Native.PInvoke;
    using Types = GooglePlayGames.Native.Cwrapper.Types;

    /// <summary>
    /// Token client.  This provides access to tokens used for authenticating with
    /// other services. Each token client is for a particular set of scopes.
    /// </summary>
    internal interface TokenClient
    {
        /// <summary>
        /// Gets the email address of the signed in user.
        /// </summary>
        /// <returns>The email.</returns>
        string GetEmail();

        /// <summary>
        /// Gets the email address of the signed in user.
        /// </summary>
        /// <param name="callback">Callback invoked when the email request completes.</param>
        void GetEmail(System.Action<CommonStatusCodes, string> callback);

        /// <summary>
        /// Gets an OAuth access token with the requested scopes for the signed in player.
        /// A new token will be fetched if the scopes were updated or the cached token is expired.
        /// </summary>
        /// <returns>The access token.</returns>
        string GetAccessToken();

        /// <summary>
        /// Gets an Android ID token for the client ID that was requested when configuring
        /// the client, using the signed in account.
        /// </summary>
        /// <param name="idTokenCallback">Callback invoked when the id token request completes.</param>
        void GetIdToken(string serverClientId, System.Action<string> idTokenCallback);

        /// <summary>
        /// Sets the value of the rationale to display when requesting consent from the
        /// user.
        /// </summary>
        /// <param name="rationale">Rationale.</param>
        void SetRationale(String rationale);
    }
}
