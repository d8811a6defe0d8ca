/*
 * Holds the build-time keys and defaults for analytics, maps, logging, push notifications and the
 * server address. Variables falls back to several of these values when nothing overrides them at
 * runtime.
 */
using BelroVio.Classes.Enums;

namespace BelroVio
{
    public static class Constants
    {

        #region App Center Analytics
        private const string _defaultAppCenterAndroid = "YOUR_APPCENTER_ANDROID_SECRET";
        private const string _defaultAppCenteriOs = "YOUR_APPCENTER_IOS_SECRET";
        public static string AppCenterAnalyticsAndroid => _defaultAppCenterAndroid;
        public static string AppCenterAnalyticsIos => _defaultAppCenteriOs;
        #endregion

        public const string MapsApiKeyAndroid = "YOUR_MAPS_API_KEY_ANDROID";
        public const string MapsApiKeyIos = "YOUR_MAPS_API_KEY_IOS";

        public const string LogEntriesId = "YOUR_LOGENTRIES_TOKEN";
        private const string _oneSignalId = "YOUR_ONESIGNAL_APP_ID";

        public static string OneSignalId => _oneSignalId;
       
        /// <summary>
        /// Host only, with no scheme or path; Variables.ApiUrl adds Protocol in front and "/api"
        /// after it.
        /// </summary>
        public static string Url => "panel.example";
        /// <summary>
        /// Also names the preferences store that AppSettings reads and writes, so changing it hides
        /// tokens saved under the old value.
        /// </summary>
        public static string AppId => "YOUR_APP_ID";
        public static string Protocol => "https";

        /// <summary>
        /// Imposta la disposizione del menu
        /// </summary>
        public static MenuPosition MenuPosition => MenuPosition.Left;
    }


}
