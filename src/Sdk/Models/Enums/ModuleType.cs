/*
 * Module kinds with explicit numbers from Unknown = 0 to ExpressBookings = 14, so reordering
 * members keeps their values. JSON goes through TolerantEnumConverter.
 */
namespace BelroVio.Sdk.Models.Enums
{
    using Classes;
    using Newtonsoft.Json;

    [JsonConverter(typeof(TolerantEnumConverter))]
    public enum ModuleType
    {
        Unknown = 0,
        Cards = 1,
        Events = 2,
        Gallery = 3,
        GeoPoints = 4,
        Contacts = 5,
        Offers = 6,
        Posts = 7,
        Promotions = 8,
        PushNotifications = 9,
        Bookings = 10,
        Aboutus = 11,
        Services = 12,
        ExternalLinks = 13,
        ExpressBookings = 14
    }
}
