using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.Events;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    /// <summary>
    /// Repository for store events: a list call, a lookup of one event by id, and the user's
    /// subscription to it.
    /// </summary>
    public class EventsRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ApiWrapper<Event>> GetEventsAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/events", GenericMethod.GET);
            return Execute<ApiWrapper<Event>>(request);
        }

        /// <summary>
        /// eventId is concatenated directly onto the "events" path with no encoding, so it must be
        /// a plain path segment.
        /// </summary>
        public System.Threading.Tasks.Task<Event> GetEventAsync(Store store, string eventId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/events/" + eventId, GenericMethod.GET);
            return Execute<Event>(request);
        }

        /// <summary>
        /// Needs the token. Returns the updated event, with Subscribed set.
        /// </summary>
        public System.Threading.Tasks.Task<Event> SubscribeAsync(Store store, string eventId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/events/" + eventId + "/subscribe", GenericMethod.POST);
            return Execute<Event>(request);
        }

        /// <summary>
        /// Needs the token. Returns the updated event, with Subscribed cleared.
        /// </summary>
        public System.Threading.Tasks.Task<Event> UnsubscribeAsync(Store store, string eventId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/events/" + eventId + "/unsubscribe", GenericMethod.POST);
            return Execute<Event>(request);
        }
    }
}
