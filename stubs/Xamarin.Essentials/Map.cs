// Stand-in for the Xamarin.Essentials package: Map, Location and MapLaunchOptions. Prints the
// place the maps app would open ("[Map] <lat>,<lon> name=\"...\"") and keeps the line in DeviceLog.
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1}", Latitude, Longitude);
        }
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options)
        {
            DeviceLog.Add($"[Map] {location} name=\"{options?.Name}\"");
            return Task.CompletedTask;
        }
    }
}
