/*
 * Reads and removes a store's push notifications: one GET lists them, while another GET and a
 * DELETE both address a single notification by appending its id to that same list path.
 */
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.Notifications;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    public class NotificationsRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ApiWrapper<Notification>> GetNotificationsAsync(Store store)
        {
            // The path segment is "pushNotifications", not "notifications", so renaming it to
            // match the class would change the path requested.
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/pushNotifications", GenericMethod.GET);
            return Execute<ApiWrapper<Notification>>(request);
        }

        public System.Threading.Tasks.Task<Notification> GetNotificationAsync(Store store, string notificationId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/pushNotifications/" + notificationId, GenericMethod.GET);
            return Execute<Notification>(request);
        }

        public System.Threading.Tasks.Task<Notification> DeleteNotificationAsync(Store store, string notificationId)
        {
            // Uses the same path as the single GET, so only the method differs, and the result is
            // still typed as one Notification.
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/pushNotifications/" + notificationId, GenericMethod.DELETE);
            return Execute<Notification>(request);
        }
    }
}
