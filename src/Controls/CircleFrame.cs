/*
 * A Frame kept square with its corner radius at half the side, so Size alone makes the circle;
 * each Size change resizes it.
 */
using Xamarin.Forms;

namespace BelroVio.Controls
{
    /// <summary>
    /// A round frame of Size by Size.
    /// </summary>
    public class CircleFrame : Frame
    {
        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(nameof(Size), typeof(double), typeof(CircleFrame), 40d,
                propertyChanged: (bindable, oldValue, newValue) => ((CircleFrame)bindable).ApplySize((double)newValue));

        public double Size
        {
            get => (double)GetValue(SizeProperty);
            set => SetValue(SizeProperty, value);
        }

        public CircleFrame()
        {
            HasShadow = false;
            // The change callback does not run for the default value, so this applies 40 at start:
            // 40 by 40 with radius 20.
            ApplySize(Size);
        }

        private void ApplySize(double size)
        {
            WidthRequest = size;
            HeightRequest = size;
            CornerRadius = (float)(size / 2);
        }
    }
}
