// Stand-in for the Xamarin.Forms.GoogleMaps package: CameraUpdate and CameraUpdateFactory, a move
// of the map's camera to a position at a zoom level.
using System.Globalization;

namespace Xamarin.Forms.GoogleMaps
{
    public sealed class CameraUpdate
    {
        internal CameraUpdate(Position position, double zoom)
        {
            Position = position;
            Zoom = zoom;
        }

        public Position Position { get; }

        public double Zoom { get; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} zoom {1}", Position, Zoom);
        }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewPositionZoom(Position position, double zoom)
        {
            return new CameraUpdate(position, zoom);
        }
    }
}
