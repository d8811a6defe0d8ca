/*
 * Builds store-scoped express-booking requests: a GET that lists bookable items and a POST that
 * submits a booking. Both use the same path, formed from the store's ApplicationId and Id, and
 * both pass the request to the inherited Execute typed with the expected result.
 */
using System.Linq;
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.ExpressBookings;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    public class ExpressBookingsRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ApiWrapper<ExpressBookingItem>> GetBookingItemsAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/expressBookings", GenericMethod.GET);
            return Execute<ApiWrapper<ExpressBookingItem>>(request);
        }

        public System.Threading.Tasks.Task<ExpressBooking> PostExpressBookingAsync(Store store, ExpressBooking booking)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/expressBookings", GenericMethod.POST);
            // The body carries only the ids of items whose IsSelected is true, so three items with
            // two selected send two ids and none selected sends an empty array; the date goes as
            // four-digit year, month and day joined by hyphens.
            System.Collections.Generic.IDictionary<string, object> body = new System.Collections.Generic.Dictionary<string, object>()
            {
                { "date", booking.Date.ToString("yyyy-MM-dd") },
                { "items", booking.Items.Where(i => i.IsSelected).Select(i => i.Id).ToArray() },
                { "message", booking.Message }
            };
            return Execute<ExpressBooking>(request, body);
        }
    }
}
