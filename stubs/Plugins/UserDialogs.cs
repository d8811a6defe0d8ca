// Stand-in for the Acr.UserDialogs package: UserDialogs.Instance.Toast prints the message
// ("[Toast] <message>") and keeps it in UserDialogs.Toasts.
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        IDisposable Toast(string message, TimeSpan? dismissTimer = null);
    }

    public class UserDialogs : IUserDialogs
    {
        private static readonly object _lock = new object();
        private static readonly List<string> _toasts = new List<string>();

        public static IUserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// The toast messages shown so far, oldest first.
        /// </summary>
        public static List<string> Toasts
        {
            get
            {
                lock (_lock)
                {
                    return new List<string>(_toasts);
                }
            }
        }

        public static void ClearToasts()
        {
            lock (_lock)
            {
                _toasts.Clear();
            }
        }

        /// <summary>
        /// The dismissTimer argument is ignored and disposing the returned Dismissal does nothing
        /// in this stub, unlike Acr.UserDialogs, where the toast hides after the timer or on
        /// dispose.
        /// </summary>
        public IDisposable Toast(string message, TimeSpan? dismissTimer = null)
        {
            lock (_lock)
            {
                _toasts.Add(message);
            }

            DeviceLog.Add($"[Toast] {message}");
            return new Dismissal();
        }

        private class Dismissal : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
