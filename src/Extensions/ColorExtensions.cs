using System;
using System.Globalization;
using Xamarin.Forms;

namespace BelroVio.Extensions
{
    public static class ColorExtensions
    {
        /// <summary>
        /// Returns the colour as "#AARRGGBB", the form Color.FromHex reads back; for example
        /// Color.Transparent gives "#00FFFFFF". Components outside 0..1 (as in Color.Default) are
        /// clamped.
        /// </summary>
        public static string GetHexString(this Color color)
        {
            return "#" + ToByte(color.A).ToString("X2", CultureInfo.InvariantCulture)
                       + ToByte(color.R).ToString("X2", CultureInfo.InvariantCulture)
                       + ToByte(color.G).ToString("X2", CultureInfo.InvariantCulture)
                       + ToByte(color.B).ToString("X2", CultureInfo.InvariantCulture);
        }

        private static int ToByte(double component)
        {
            return (int)Math.Round(Math.Max(0d, Math.Min(1d, component)) * 255d);
        }
    }
}
