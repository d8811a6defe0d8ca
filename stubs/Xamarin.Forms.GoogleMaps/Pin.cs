// Stand-in for the Xamarin.Forms.GoogleMaps package: Pin, a marker on the map with its label,
// address and position.
namespace Xamarin.Forms.GoogleMaps
{
    public class Pin
    {
        public string Label { get; set; }

        public string Address { get; set; }

        public Position Position { get; set; }
    }
}
