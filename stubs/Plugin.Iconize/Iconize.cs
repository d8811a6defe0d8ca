// Stand-in for the Plugin.Iconize package: Iconize, which keeps the registered icon modules and
// finds the icon for a key among them.
using System.Collections.Generic;
using System.Linq;

namespace Plugin.Iconize
{
    public static class Iconize
    {
        private static readonly object _lock = new object();
        private static readonly List<IIconModule> _modules = new List<IIconModule>();

        /// <summary>
        /// The registered modules, in the order they were added.
        /// </summary>
        public static IReadOnlyList<IIconModule> Modules
        {
            get
            {
                lock (_lock)
                {
                    return _modules.ToList();
                }
            }
        }

        public static IconizeInitializer With(IIconModule module)
        {
            Add(module);
            return new IconizeInitializer();
        }

        /// <summary>
        /// The icon for the key from the first registered module that knows it, or null when
        /// none does.
        /// </summary>
        public static IIcon FindIconForKey(string key)
        {
            return Modules.Select(module => module.GetIcon(key)).FirstOrDefault(icon => icon != null);
        }

        // A module whose prefix is already registered replaces the old one, so starting the app
        // again does not register it twice.
        private static void Add(IIconModule module)
        {
            lock (_lock)
            {
                _modules.RemoveAll(m => m.Prefix == module.Prefix);
                _modules.Add(module);
            }
        }

        public class IconizeInitializer
        {
            internal IconizeInitializer()
            {
            }

            public IconizeInitializer With(IIconModule module)
            {
                Add(module);
                return this;
            }
        }
    }
}
