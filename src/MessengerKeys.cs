/*
 * Names the messenger messages for login state changes and notification updates.
 */
namespace BelroVio
{
    public class MessengerKeys
    {
        public MessengerKeys()
        {

        }
        public static string LoggedChanged = "LoggedChanged";
        public static string NotificationsUpdate = "NotificationsUpdate";

    }
}
