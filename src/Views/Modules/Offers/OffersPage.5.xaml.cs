using Plugin.Iconize;
using BelroVio.Helpers;
using BelroVio.Models;
using BelroVio.Services;
using BelroVio.Services.Navigation;
using BelroVio.Services.Rest;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Offers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Offers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OffersPage : ContentPage
    {
        private DataTemplate CreateOfferTemplate()
        {
            // The factory runs once per realized row, so every row gets its own controls and
            // resource lookups.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(0)
                };
                // Star widths split what remains after the Auto column: a 100-unit remainder gives
                // 35 to the picture and 65 to the text.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(65, GridUnitType.Star) });
                // Auto column sized to the arrow icon plus its 15-unit margin.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // Auto row holds only the separator, so its height follows the separator's 1-unit
                // request.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var image = new Image
                {
                    Margin = new Thickness(10),
                    WidthRequest = 80,
                    HeightRequest = 80,
                    Aspect = Aspect.AspectFill
                };
                // Nested path: binds to the Small member of the item's Image property; a null
                // Image leaves the picture empty.
                image.SetBinding(Image.SourceProperty, "Image.Small");
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, 0);
                grid.Children.Add(image);

                var infoStack = new StackLayout
                {
                    Margin = new Thickness(7),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    Padding = new Thickness(0),
                    Spacing = 0
                };
                Grid.SetRow(infoStack, 0);
                Grid.SetColumn(infoStack, 1);

                var titleLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = FindResource<double>("H4FontSize"),
                    TextColor = FindResource<Color>("PrimaryTextColor"),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                titleLabel.SetBinding(Label.TextProperty, "Title");
                infoStack.Children.Add(titleLabel);

                var subtitleLabel = new Label
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = FindResource<double>("SmallFontSize"),
                    TextColor = FindResource<Color>("SecondaryColor"),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");
                infoStack.Children.Add(subtitleLabel);

                var datesStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 15,
                    Margin = new Thickness(0, 10)
                };

                var fromLabel = new Label
                {
                    TextColor = FindResource<Color>("DetailColor"),
                    FontSize = FindResource<double>("ExtraSmallSize")
                };
                // The format string applies only when the bound value is a DateTime; "dd-MM-yyyy"
                // renders as e.g. "Dal 05-03-2024".
                fromLabel.SetBinding(Label.TextProperty, "From", stringFormat: "Dal {0:dd-MM-yyyy}");
                datesStack.Children.Add(fromLabel);

                var toLabel = new Label
                {
                    TextColor = FindResource<Color>("DetailColor"),
                    FontSize = FindResource<double>("ExtraSmallSize")
                };
                toLabel.SetBinding(Label.TextProperty, "To", stringFormat: "Al {0:dd-MM-yyyy}");
                datesStack.Children.Add(toLabel);

                infoStack.Children.Add(datesStack);
                // Added after its children are filled; the grid position was set earlier through
                // attached properties.
                grid.Children.Add(infoStack);

                var arrowIcon = new IconImage
                {
                    Margin = new Thickness(15),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right",
                    IconSize = FindResource<double>("H2FontSize"),
                    IconColor = FindResource<Color>("PrimaryTextColor")
                };
                Grid.SetRow(arrowIcon, 0);
                Grid.SetColumn(arrowIcon, 2);
                grid.Children.Add(arrowIcon);

                // A Label with a background color serves as a 1-unit line drawn under all three
                // columns.
                var separator = new Label
                {
                    HeightRequest = 1,
                    BackgroundColor = FindResource<Color>("GrayColor"),
                    Opacity = 0.6
                };
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                // Spans all three columns so the line crosses the whole row.
                Grid.SetColumnSpan(separator, 3);
                grid.Children.Add(separator);

                return grid;
            });
        }

        /// <summary>
        /// Looks up a resource on this page first, then falls back to the application dictionary.
        /// Throws KeyNotFoundException if neither has the key, and InvalidCastException if the
        /// stored value is not a T (for example an int where double is asked).
        /// </summary>
        private T FindResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }
    }
}
