using Xamarin.Forms;

namespace BelroVio.Controls
{
    /// <summary>
    /// An Editor with inner Padding around its text and ReadOnly as another name for IsReadOnly.
    /// </summary>
    public class RichEditor : Editor
    {
        public static readonly BindableProperty PaddingProperty =
            BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(RichEditor), default(Thickness));

        /// <summary>
        /// Space between the border and the text, for the platform renderer to apply.
        /// </summary>
        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        public bool ReadOnly
        {
            get => IsReadOnly;
            set => IsReadOnly = value;
        }
    }
}
