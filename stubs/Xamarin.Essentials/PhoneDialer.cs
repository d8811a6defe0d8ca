// Stand-in for the Xamarin.Essentials package: PhoneDialer. Prints the number the dialer would
// open ("[PhoneDialer] <number>") and keeps the line in DeviceLog.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));

            DeviceLog.Add($"[PhoneDialer] {number}");
        }
    }
}
