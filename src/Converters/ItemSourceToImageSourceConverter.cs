using System;
using System.Globalization;
using Xamarin.Forms;

namespace BelroVio.Converters
{
    /// <summary>
    /// An image address, as a Uri or a string, becomes the ImageSource that loads it; anything
    /// else gives no image.
    /// </summary>
    public class ItemSourceToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case Uri uri:
                    return ImageSource.FromUri(uri);
                case string source when !string.IsNullOrEmpty(source):
                    return (ImageSource)source;
                default:
                    return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
