// Stand-in for the Xamarin.Essentials package: not part of its API. A shared record of what the
// phone would have opened (browser, share sheet, dialer, mail, maps), so a test can read it.
using System;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    public static class DeviceLog
    {
        private static readonly object _lock = new object();
        private static readonly List<string> _entries = new List<string>();

        /// <summary>
        /// A copy of the lines written so far, oldest first.
        /// </summary>
        public static List<string> Entries
        {
            get
            {
                lock (_lock)
                {
                    return new List<string>(_entries);
                }
            }
        }

        /// <summary>
        /// Prints the line to the console and keeps it. Line breaks become spaces, so each
        /// entry stays on one line.
        /// </summary>
        public static void Add(string line)
        {
            line = (line ?? "").Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');

            lock (_lock)
            {
                _entries.Add(line);
                Console.WriteLine(line);
            }
        }

        public static void Clear()
        {
            lock (_lock)
            {
                _entries.Clear();
            }
        }
    }
}
