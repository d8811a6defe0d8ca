// Stand-in for the Xamarin.Essentials package: Connectivity. The machine has Internet unless
// BELROVIO_NETWORK=none is given (read on each access); a host or test raises a change itself.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access)
        {
            NetworkAccess = access;
        }

        public NetworkAccess NetworkAccess { get; }

        public override string ToString()
        {
            return $"{nameof(NetworkAccess)}: {NetworkAccess}";
        }
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess
        {
            get
            {
                var setting = Environment.GetEnvironmentVariable("BELROVIO_NETWORK");
                return string.Equals(setting?.Trim(), "none", StringComparison.OrdinalIgnoreCase)
                    ? NetworkAccess.None
                    : NetworkAccess.Internet;
            }
        }

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        /// <summary>
        /// Not part of the real API: tells the subscribers that the connection changed to the
        /// given access (set BELROVIO_NETWORK too if NetworkAccess should answer the same).
        /// </summary>
        public static void OnChanged(NetworkAccess access)
        {
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access));
        }
    }
}
