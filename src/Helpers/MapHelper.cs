using Xamarin.Forms.GoogleMaps;

namespace BelroVio.Helpers
{
    public static class MapHelper
    {
        /// <summary>
        /// One pin at the location's coordinates, labelled with its name and address.
        /// </summary>
        public static Pin PinGenerator(Sdk.Models.Location location)
        {
            return new Pin
            {
                Label = location.Name,
                Address = location.FullAddress,
                Position = new Position(location.Latitude, location.Longitude)
            };
        }
    }
}
