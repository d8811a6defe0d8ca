// Stand-in for the Xamarin.Forms.GoogleMaps package: Position, a point given by latitude and
// longitude in degrees.
namespace Xamarin.Forms.GoogleMaps
{
    public readonly struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }
}
