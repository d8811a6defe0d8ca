using System;
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Classes.RestClient.Interfaces;
using BelroVio.Sdk.Repositories;
using BelroVio.Sdk.Repositories.Modules;

namespace BelroVio.Sdk
{
    /// <summary>
    /// Entry point of the SDK: holds the shared client and the token, language and push token
    /// parameters that every repository copies when it is created.
    /// </summary>
    public static class ApiClient
    {
        /// <summary>
        /// Header names used on the wire. The token is sent as "Bearer &lt;jwt&gt;".
        /// </summary>
        private const string TOKEN_HEADER = "Authorization";
        private const string TOKEN_SCHEME = "Bearer ";
        private const string LANGUAGE_HEADER = "Accept-Language";
        private const string PUSH_TOKEN_HEADER = "X-Push-Token";

        /// <summary>
        /// Null until Initialize runs; a repository created before that has no client to call.
        /// </summary>
        public static IMyRestClient Client { get; private set; }

        /// <summary>
        /// The three parameters are null when unset, and BaseRepository only adds the ones that
        /// are not null.
        /// </summary>
        public static GenericRestParameter TokenParameter { get; private set; }
        public static GenericRestParameter LanguageParameter { get; private set; }
        public static GenericRestParameter PushTokenParameter { get; private set; }

        /// <summary>
        /// Each property gives a new repository on every read, so the repository always copies the
        /// parameters as they are now (a cached one would keep sending an old or missing token).
        /// </summary>
        public static ApplicationRepository Application { get { return new ApplicationRepository(); } }
        public static UserRepository User { get { return new UserRepository(); } }
        public static StoreRepository Store { get { return new StoreRepository(); } }
        public static ModulesRepository Modules { get { return new ModulesRepository(); } }

        /// <summary>
        /// Builds the shared client over apiUrl (for example "https://panel.example/api"). It can
        /// run again (on reconnect): the token, language and push token set before are kept.
        /// </summary>
        public static void Initialize(string apiUrl)
        {
            Client = new HttpRestClient(new Uri(apiUrl));
        }

        /// <summary>
        /// Sent as the Accept-Language header, for example "it-IT".
        /// </summary>
        public static void SetLanguage(string language)
        {
            LanguageParameter = Header(LANGUAGE_HEADER, language);
        }

        /// <summary>
        /// Sent as "Authorization: Bearer &lt;token&gt;" on every call that uses the token.
        /// </summary>
        public static void SetToken(string token)
        {
            TokenParameter = Header(TOKEN_HEADER, TOKEN_SCHEME + token);
        }

        public static void RemoveToken()
        {
            TokenParameter = null;
        }

        /// <summary>
        /// Sent as the X-Push-Token header (the OneSignal player id). Null removes it, as App
        /// passes when OneSignal reports an empty id.
        /// </summary>
        public static void SetPushToken(string pushToken)
        {
            if (pushToken == null)
            {
                RemovePushToken();
                return;
            }

            PushTokenParameter = Header(PUSH_TOKEN_HEADER, pushToken);
        }

        public static void RemovePushToken()
        {
            PushTokenParameter = null;
        }

        private static GenericRestParameter Header(string key, string value)
        {
            return new GenericRestParameter
            {
                Key = key,
                Value = value,
                ParameterType = GenericParameterType.Header
            };
        }
    }
}
