// Stand-in for the Xamarin.Essentials package: Connectivity. The machine has Internet unless
// BELROVIO_NETWORK=none is given (read on each access); the connection never changes while the app
// runs, so ConnectivityChanged is never raised.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None = 1,
        Internet = 4
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public NetworkAccess NetworkAccess { get; }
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

        // Nothing raises it, so a subscription is not kept.
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged
        {
            add { }
            remove { }
        }
    }
}
