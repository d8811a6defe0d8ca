/*
 * Keeps the access token in device preferences, in a preferences store named by Constants.AppId.
 */
using Xamarin.Essentials;

namespace BelroVio
{
    public static class AppSettings
    {
        public static string AccessToken
        {
            // Returns null until a token has been set.
            get => Preferences.Get(nameof(AccessToken), null, Constants.AppId); 
            set => Preferences.Set(nameof(AccessToken), value, Constants.AppId);
        }

    }
}
