// Stand-in for the Xamarin.Essentials package: Browser. Prints the address the phone would open
// ("[Browser] <uri>") and keeps the line in DeviceLog.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred = 0
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            return OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            DeviceLog.Add($"[Browser] {uri}");
            return Task.CompletedTask;
        }
    }
}
