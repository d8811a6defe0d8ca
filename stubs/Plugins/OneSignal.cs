// Stand-in for the OneSignal SDK for Xamarin (Com.OneSignal, push notifications). The player id is
// made once and kept in Preferences (shared name "onesignal"); the external user id is kept; a host
// or test delivers an opened notification to the handler the app registered with OpenNotification,
// or, for one tapped while the app is closed, to the handler the next app registers at EndInit.
using System;
using System.Collections.Generic;
using System.Linq;
using Com.OneSignal.Abstractions;
using Xamarin.Essentials;

namespace Com.OneSignal.Abstractions
{
    public enum OSInFocusDisplayOption
    {
        Notification
    }

    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public delegate void IdsAvailableCallback(string playerID, string pushToken);

    public class OSNotificationOpenedResult
    {
        public OSNotification notification;
    }

    public class OSNotification
    {
        public OSNotificationPayload payload;
    }

    public class OSNotificationPayload
    {
        public Dictionary<string, object> additionalData;
    }

    public interface IOneSignal
    {
        /// <summary>
        /// The id last given to SetExternalUserId, or null before it.
        /// </summary>
        string ExternalUserId { get; }

        XamarinBuilder StartInit(string appId);

        void IdsAvailable(IdsAvailableCallback idsAvailableCallback);

        void SetExternalUserId(string externalId);

        /// <summary>
        /// Not part of the real API: delivers an opened notification with this additional data to
        /// the handler registered at EndInit. False when no handler is registered. With appClosed
        /// the notification was tapped while the app was closed: it is kept and delivered when the
        /// next start registers its handler at EndInit, as OneSignal does on a cold start.
        /// </summary>
        bool OpenNotification(Dictionary<string, object> additionalData, bool appClosed = false);
    }

    public class XamarinBuilder
    {
        private readonly OneSignalImplementation _oneSignal;
        private NotificationOpened _notificationOpened;

        internal XamarinBuilder(OneSignalImplementation oneSignal)
        {
            _oneSignal = oneSignal;
        }

        public XamarinBuilder InFocusDisplaying(OSInFocusDisplayOption display)
        {
            return this;
        }

        public XamarinBuilder HandleNotificationOpened(NotificationOpened notificationOpened)
        {
            _notificationOpened = notificationOpened;
            return this;
        }

        public void EndInit()
        {
            _oneSignal.Init(_notificationOpened);
        }
    }

    internal class OneSignalImplementation : IOneSignal
    {
        private const string SharedName = "onesignal";
        private const string PlayerIdKey = "PlayerId";
        private const string PushTokenKey = "PushToken";

        private NotificationOpened _notificationOpened;
        private OSNotificationOpenedResult _launchNotification;

        public string ExternalUserId { get; private set; }

        public XamarinBuilder StartInit(string appId)
        {
            return new XamarinBuilder(this);
        }

        internal void Init(NotificationOpened notificationOpened)
        {
            _notificationOpened = notificationOpened;

            var launchNotification = _launchNotification;
            _launchNotification = null;
            if (launchNotification != null)
                notificationOpened?.Invoke(launchNotification);
        }

        /// <summary>
        /// Calls back at once with the device's player id and push token, made on first use and
        /// kept in Preferences.
        /// </summary>
        public void IdsAvailable(IdsAvailableCallback idsAvailableCallback)
        {
            idsAvailableCallback?.Invoke(StoredId(PlayerIdKey), StoredId(PushTokenKey));
        }

        public void SetExternalUserId(string externalId)
        {
            ExternalUserId = externalId;
        }

        public bool OpenNotification(Dictionary<string, object> additionalData, bool appClosed = false)
        {
            var data = additionalData ?? new Dictionary<string, object>();
            var handler = _notificationOpened;
            DeviceLog.Add("[OneSignal] notification opened: " + string.Join(", ", data.Select(pair => $"{pair.Key}={pair.Value}")));

            var result = new OSNotificationOpenedResult
            {
                notification = new OSNotification
                {
                    payload = new OSNotificationPayload
                    {
                        additionalData = data
                    }
                }
            };

            if (appClosed)
            {
                _launchNotification = result;
                return true;
            }

            if (handler == null)
                return false;

            handler(result);
            return true;
        }

        private static string StoredId(string key)
        {
            var id = Preferences.Get(key, null, SharedName);
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString();
                Preferences.Set(key, id, SharedName);
            }

            return id;
        }
    }
}

namespace Com.OneSignal
{
    public static class OneSignal
    {
        private static readonly Lazy<IOneSignal> _current = new Lazy<IOneSignal>(() => new OneSignalImplementation());

        public static IOneSignal Current => _current.Value;
    }
}
