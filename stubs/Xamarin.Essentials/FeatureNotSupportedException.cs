// Stand-in for the Xamarin.Essentials package: FeatureNotSupportedException, which the app
// catches around the dialer and mail (never thrown here: this device supports both).
using System;

namespace Xamarin.Essentials
{
    public class FeatureNotSupportedException : NotSupportedException
    {
    }
}
