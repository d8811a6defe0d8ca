/*
 * Swaps Content between two views: ExpandView is bindable, while the two child views are plain
 * properties, and every change to any of the three calls ShowChildren again.
 */
using Xamarin.Forms;

namespace BelroVio.Controls
{
    /// <summary>
    /// Shows ExpandChildren while ExpandView is true, and ShrinkChildren otherwise.
    /// </summary>
    public class ExpandoView : ContentView
    {
        public static readonly BindableProperty ExpandViewProperty =
            BindableProperty.Create(nameof(ExpandView), typeof(bool), typeof(ExpandoView), false,
                propertyChanged: (bindable, oldValue, newValue) => ((ExpandoView)bindable).ShowChildren());

        private View _expandChildren;
        private View _shrinkChildren;

        public bool ExpandView
        {
            get => (bool)GetValue(ExpandViewProperty);
            set => SetValue(ExpandViewProperty, value);
        }

        public View ExpandChildren
        {
            get => _expandChildren;
            set
            {
                _expandChildren = value;
                ShowChildren();
            }
        }

        public View ShrinkChildren
        {
            get => _shrinkChildren;
            set
            {
                _shrinkChildren = value;
                ShowChildren();
            }
        }

        private void ShowChildren()
        {
            // The view not shown is held in its field, not in the visual tree; a null child gives
            // empty content, as when only one of the two has been set.
            Content = ExpandView ? ExpandChildren : ShrinkChildren;
        }
    }
}
