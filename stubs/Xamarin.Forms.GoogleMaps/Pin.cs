// Stand-in for the Xamarin.Forms.GoogleMaps package: Pin, a marker on the map with its label,
// address and position.
namespace Xamarin.Forms.GoogleMaps
{
    public enum PinType
    {
        Generic,
        Place,
        SavedPin,
        SearchResult
    }

    public class Pin
    {
        public string Label { get; set; }

        public string Address { get; set; }

        public Position Position { get; set; }

        public PinType Type { get; set; }

        public override string ToString()
        {
            return $"{Label} ({Position})";
        }
    }
}
