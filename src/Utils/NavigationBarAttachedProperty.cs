/*
 * Attached TextColor property for pages, defaulting to Color.Default; setting it also pushes the
 * colour to the navigation bar when the page sits inside a CustomNavigationPage.
 */
using BelroVio.Views.Navigation;
using Xamarin.Forms;

namespace BelroVio.Utils
{
    public static class NavigationBarAttachedProperty
    {
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.CreateAttached(
                "TextColor",
                typeof(Color),
                typeof(NavigationBarAttachedProperty),
                Color.Default);

        public static Color GetTextColor(BindableObject view)
        {
            return (Color)view.GetValue(TextColorProperty);
        }

        public static void SetTextColor(BindableObject view, Color value)
        {
            view.SetValue(TextColorProperty, value);
            // Non-page views, or pages without that parent, only store the value.
            var page = view as Page;
            (page?.Parent as CustomNavigationPage)?.ApplyNavigationTextColor(page);
        }
    }
}
