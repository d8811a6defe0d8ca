// Stand-in for the Plugin.Iconize package: IconImage, an Image that shows the icon named by Icon
// in IconColor at IconSize (nothing is drawn here; the values are kept and IconSize sizes it).
using Xamarin.Forms;

namespace Plugin.Iconize
{
    public class IconImage : Image
    {
        public static readonly BindableProperty IconProperty =
            BindableProperty.Create(nameof(Icon), typeof(string), typeof(IconImage), null);

        public static readonly BindableProperty IconColorProperty =
            BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(IconImage), Color.Default);

        public static readonly BindableProperty IconSizeProperty =
            BindableProperty.Create(nameof(IconSize), typeof(double), typeof(IconImage), 0d,
                propertyChanged: OnIconSizeChanged);

        public string Icon
        {
            get => (string)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        public Color IconColor
        {
            get => (Color)GetValue(IconColorProperty);
            set => SetValue(IconColorProperty, value);
        }

        public double IconSize
        {
            get => (double)GetValue(IconSizeProperty);
            set => SetValue(IconSizeProperty, value);
        }

        /// <summary>
        /// A set IconSize is the size of the icon; otherwise the image measures as usual.
        /// </summary>
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            if (IconSize > 0)
                return new SizeRequest(new Size(IconSize, IconSize));

            return base.OnMeasure(widthConstraint, heightConstraint);
        }

        private static void OnIconSizeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((IconImage)bindable).InvalidateMeasure();
        }
    }
}
