// Stand-in for the Xamarin.Essentials package: Preferences. Values are kept in one file per shared
// name in the user's local data folder (or in the folder named by BELROVIO_DATA), so a stored
// sign-in survives a restart as it does on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private const string DefaultSharedName = "default";

        private static readonly object _lock = new object();

        /// <summary>
        /// The folder that holds the preference files: BELROVIO_DATA when set, otherwise
        /// LocalApplicationData/BelroVio. Read on each access.
        /// </summary>
        public static string Folder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("BELROVIO_DATA");
                if (string.IsNullOrWhiteSpace(folder))
                {
                    folder = Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                        "BelroVio");
                }

                return folder;
            }
        }

        public static string Get(string key, string defaultValue, string sharedName)
        {
            lock (_lock)
            {
                return Load(sharedName).TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        /// <summary>
        /// Stores the value; a null value removes the key, as on a phone.
        /// </summary>
        public static void Set(string key, string value, string sharedName)
        {
            lock (_lock)
            {
                var values = Load(sharedName);
                if (value == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = value;
                }

                Save(sharedName, values);
            }
        }

        /// <summary>
        /// The file that holds the values of one shared name.
        /// </summary>
        public static string FilePath(string sharedName)
        {
            var name = Uri.EscapeDataString(string.IsNullOrEmpty(sharedName) ? DefaultSharedName : sharedName);
            return Path.Combine(Folder, name + ".prefs");
        }

        // One "key=value" line per entry, both escaped so that '=' and line breaks survive.
        private static Dictionary<string, string> Load(string sharedName)
        {
            var values = new Dictionary<string, string>();
            var path = FilePath(sharedName);
            if (!File.Exists(path))
                return values;

            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                var separator = line.IndexOf('=');
                if (separator <= 0)
                    continue;

                values[Uri.UnescapeDataString(line.Substring(0, separator))] = Uri.UnescapeDataString(line.Substring(separator + 1));
            }

            return values;
        }

        private static void Save(string sharedName, Dictionary<string, string> values)
        {
            var path = FilePath(sharedName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));

            var lines = values.Select(pair => Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value));
            var temp = path + ".tmp";
            File.WriteAllLines(temp, lines, Encoding.UTF8);
            if (File.Exists(path))
                File.Delete(path);
            File.Move(temp, path);
        }
    }
}
