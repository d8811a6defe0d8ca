/*
 * Keeps two dates in step: a pick raises DateSelected, which writes NullableDate, whose change
 * callback copies it back to Date and recolours the text; NullableDate binds two-way so the pick
 * reaches the view model.
 */
using System;
using Xamarin.Forms;

namespace BelroVio.Controls
{
    /// <summary>
    /// A DatePicker whose date may be unset: NullableDate stays null until a date is picked, and
    /// the text shows PlaceholderColor until then, SelectedTextColor after.
    /// </summary>
    public class MyDatePicker : DatePicker
    {
        public static readonly BindableProperty NullableDateProperty =
            BindableProperty.Create(nameof(NullableDate), typeof(DateTime?), typeof(MyDatePicker), null, BindingMode.TwoWay,
                propertyChanged: (bindable, oldValue, newValue) => ((MyDatePicker)bindable).ApplyNullableDate());

        public DateTime? NullableDate
        {
            get => (DateTime?)GetValue(NullableDateProperty);
            set => SetValue(NullableDateProperty, value);
        }

        public Color PlaceholderColor
        {
            get => _placeholderColor;
            set
            {
                _placeholderColor = value;
                ApplyNullableDate();
            }
        }

        private Color _placeholderColor;

        public Color SelectedTextColor { get; set; }

        public MyDatePicker()
        {
            DateSelected += (sender, args) => NullableDate = args.NewDate;
        }

        private void ApplyNullableDate()
        {
            if (NullableDate.HasValue)
                Date = NullableDate.Value;

            // SelectedTextColor has no callback, so it takes effect at the next NullableDate or
            // PlaceholderColor change; while NullableDate is null, Date keeps the picker's own
            // value.
            TextColor = NullableDate.HasValue ? SelectedTextColor : PlaceholderColor;
        }
    }
}
