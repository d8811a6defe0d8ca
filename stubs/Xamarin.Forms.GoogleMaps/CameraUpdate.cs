// Stand-in for the Xamarin.Forms.GoogleMaps package: CameraUpdate and CameraUpdateFactory, a move
// of the map's camera to a position (the zoom level is not kept).
namespace Xamarin.Forms.GoogleMaps
{
    public sealed class CameraUpdate
    {
        internal CameraUpdate(Position position)
        {
            Position = position;
        }

        public Position Position { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewPositionZoom(Position position, double zoom)
        {
            return new CameraUpdate(position);
        }
    }
}
