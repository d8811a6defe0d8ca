// Stand-in for the Microsoft.AppCenter, Microsoft.AppCenter.Analytics and
// Microsoft.AppCenter.Crashes packages: starting records the services and prints one line;
// tracked events are recorded and printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        private static readonly object _lock = new object();
        private static readonly List<Type> _services = new List<Type>();

        /// <summary>
        /// The app secret given to Start (placeholders in this build), or null before it.
        /// </summary>
        public static string AppSecret { get; private set; }

        /// <summary>
        /// The services started so far.
        /// </summary>
        public static IReadOnlyList<Type> StartedServices
        {
            get
            {
                lock (_lock)
                {
                    return _services.ToList();
                }
            }
        }

        public static void Start(string appSecret, params Type[] services)
        {
            lock (_lock)
            {
                AppSecret = appSecret;
                foreach (var service in services ?? new Type[0])
                {
                    if (!_services.Contains(service))
                        _services.Add(service);
                }
            }

            Console.WriteLine("[AppCenter] started: " + string.Join(", ", (services ?? new Type[0]).Select(service => service.Name)));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class TrackedEvent
    {
        public TrackedEvent(string name, IDictionary<string, string> properties)
        {
            Name = name;
            Properties = properties == null
                ? new Dictionary<string, string>()
                : new Dictionary<string, string>(properties);
        }

        public string Name { get; }

        public IDictionary<string, string> Properties { get; }
    }

    public static class Analytics
    {
        private static readonly object _lock = new object();
        private static readonly List<TrackedEvent> _events = new List<TrackedEvent>();

        /// <summary>
        /// The events tracked so far, oldest first.
        /// </summary>
        public static IReadOnlyList<TrackedEvent> Events
        {
            get
            {
                lock (_lock)
                {
                    return _events.ToList();
                }
            }
        }

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            var tracked = new TrackedEvent(name, properties);
            lock (_lock)
            {
                _events.Add(tracked);
            }

            Console.WriteLine($"[Analytics] {name} " + string.Join(", ", tracked.Properties.Select(pair => $"{pair.Key}={pair.Value}")));
        }

        public static void ClearEvents()
        {
            lock (_lock)
            {
                _events.Clear();
            }
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
    }
}
