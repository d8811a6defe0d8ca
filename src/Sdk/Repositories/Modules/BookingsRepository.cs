using System.Collections.Generic;
using System.Globalization;
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.Bookings;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    /// <summary>
    /// Repository for the user's bookings in a store; every call needs the token.
    /// </summary>
    public class BookingsRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ApiWrapper<Booking>> GetBookingsAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/bookings", GenericMethod.GET);
            return Execute<ApiWrapper<Booking>>(request);
        }

        /// <summary>
        /// bookingId is concatenated directly onto the "bookings" path with no encoding, so it must
        /// be a plain path segment.
        /// </summary>
        public System.Threading.Tasks.Task<Booking> GetBookingAsync(Store store, string bookingId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/bookings/" + bookingId, GenericMethod.GET);
            return Execute<Booking>(request);
        }

        /// <summary>
        /// The body is built by hand instead of serializing the Booking: the date goes out as
        /// "yyyy-MM-dd HH:mm:ss" and the booked item only as its id and model type. A booking
        /// without a Bookable sends both as null.
        /// </summary>
        public System.Threading.Tasks.Task<Booking> PostBookingAsync(Store store, Booking booking)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/bookings", GenericMethod.POST);
            IDictionary<string, object> body = new Dictionary<string, object>()
            {
                { "from", booking.From.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
                { "message", booking.Message },
                { "bookable_id", booking.Bookable?.Id },
                { "bookable_type", booking.Bookable?.ModelType }
            };
            return Execute<Booking>(request, body);
        }
    }
}
