// Stand-in for the Xamarin.Essentials package: DeviceInfo, DevicePlatform and DeviceIdiom,
// describing the machine the app runs on.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Unknown { get; } = new DevicePlatform("Unknown");

        public static DevicePlatform Create(string name)
        {
            return new DevicePlatform(name);
        }

        public override string ToString()
        {
            return _name ?? "Unknown";
        }
    }

    public readonly struct DeviceIdiom
    {
        private readonly string _name;

        private DeviceIdiom(string name)
        {
            _name = name;
        }

        public static DeviceIdiom Desktop { get; } = new DeviceIdiom("Desktop");

        public override string ToString()
        {
            return _name ?? "Unknown";
        }
    }

    public static class DeviceInfo
    {
        public static string Name => Environment.MachineName;

        /// <summary>
        /// Names the desktop operating system ("Windows", "macOS" or "Linux") and Unknown
        /// otherwise, unlike Xamarin.Essentials, which reports the device's platform such as
        /// Android, iOS or UWP.
        /// </summary>
        public static DevicePlatform Platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                    return DevicePlatform.Create("Windows");
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                    return DevicePlatform.Create("macOS");
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                    return DevicePlatform.Create("Linux");
                return DevicePlatform.Unknown;
            }
        }

        /// <summary>
        /// Always Desktop in this stub, whereas Xamarin.Essentials reports the idiom of the device
        /// it runs on, such as Phone or Tablet.
        /// </summary>
        public static DeviceIdiom Idiom => DeviceIdiom.Desktop;

        /// <summary>
        /// The maker the firmware names (on Linux), otherwise "Unknown".
        /// </summary>
        public static string Manufacturer
        {
            get
            {
                try
                {
                    const string vendorFile = "/sys/class/dmi/id/sys_vendor";
                    if (File.Exists(vendorFile))
                    {
                        var vendor = File.ReadAllText(vendorFile).Trim();
                        if (vendor.Length > 0)
                            return vendor;
                    }
                }
                catch (Exception)
                {
                    // Unreadable firmware data leaves the maker unknown.
                }

                return "Unknown";
            }
        }

        public static string VersionString => Environment.OSVersion.Version.ToString();
    }
}
