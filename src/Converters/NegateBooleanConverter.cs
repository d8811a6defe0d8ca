using System;
using System.Globalization;
using Xamarin.Forms;

namespace BelroVio.Converters
{
    /// <summary>
    /// True becomes false and the other way round, for showing a view while a flag is off.
    /// </summary>
    public class NegateBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool flag && flag);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !(value is bool flag && flag);
        }
    }
}
