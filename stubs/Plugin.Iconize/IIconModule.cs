// Stand-in for the Plugin.Iconize package: an icon font module. There are no glyph tables here: a
// module knows every key that starts with its prefix and a dash.
using System;

namespace Plugin.Iconize
{
    public interface IIconModule
    {
        string Prefix { get; }

        IIcon GetIcon(string key);
    }

    public abstract class IconModule : IIconModule
    {
        protected IconModule(string prefix)
        {
            Prefix = prefix;
        }

        public string Prefix { get; }

        /// <summary>
        /// The icon for the key when the key starts with this module's prefix and a dash,
        /// otherwise null.
        /// </summary>
        public IIcon GetIcon(string key)
        {
            if (string.IsNullOrEmpty(key) || !key.StartsWith(Prefix + "-", StringComparison.Ordinal) || key.Length == Prefix.Length + 1)
                return null;

            return new Icon(key);
        }
    }
}
