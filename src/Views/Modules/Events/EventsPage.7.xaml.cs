using Plugin.Iconize;
using Xamarin.Forms;

namespace BelroVio.Views.Modules.Events
{
    public partial class EventsPage : ContentPage
    {
        private sealed class EventItemTemplate
        {
            internal object LoadDataTemplate()
            {
                var root = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(0)
                };
                // Basis 1 as a relative value (100%) makes each card take the full width of the
                // FlexLayout row, so cards stack one per line.
                FlexLayout.SetBasis(root, new FlexBasis(1f, true));

                var image = new Image
                {
                    HeightRequest = 230,
                    Aspect = Aspect.AspectFill
                };
                // The path reads Small from the bound item's Image property.
                image.SetBinding(Image.SourceProperty, "Image.Small");
                root.Children.Add(image);

                // Added after the image in the same cell, so it is drawn on top; Opacity 0.65 dims
                // the picture without hiding it.
                var overlay = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(0),
                    BackgroundColor = GetResource<Color>("DarkGrayColor"),
                    Opacity = 0.65
                };
                root.Children.Add(overlay);

                var content = new StackLayout
                {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = 0
                };

                var titleLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = GetResource<double>("H4FontSize"),
                    TextColor = GetResource<Color>("PrimaryTextColor"),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                titleLabel.SetBinding(Label.TextProperty, "Title");
                content.Children.Add(titleLabel);

                var subtitleLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = GetResource<Color>("SecondaryColor"),
                    FontSize = GetResource<double>("SmallFontSize"),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");
                content.Children.Add(subtitleLabel);

                var datesLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 15,
                    Margin = new Thickness(0, 10)
                };

                var fromLabel = new Label
                {
                    TextColor = GetResource<Color>("DetailColor"),
                    FontSize = GetResource<double>("ExtraSmallSize")
                };
                // The format applies only when "From" is a date; dd-MM-yyyy gives e.g. "Dal
                // 05-03-2024". "Dal" and "Al" are the Italian start and end labels.
                fromLabel.SetBinding(Label.TextProperty, "From", stringFormat: "Dal {0:dd-MM-yyyy}");
                datesLayout.Children.Add(fromLabel);

                var toLabel = new Label
                {
                    TextColor = GetResource<Color>("DetailColor"),
                    FontSize = GetResource<double>("ExtraSmallSize")
                };
                toLabel.SetBinding(Label.TextProperty, "To", stringFormat: "Al {0:dd-MM-yyyy}");
                datesLayout.Children.Add(toLabel);

                content.Children.Add(datesLayout);

                var arrowIcon = new IconImage
                {
                    Margin = new Thickness(15),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right",
                    IconSize = GetResource<double>("H2FontSize"),
                    IconColor = GetResource<Color>("PrimaryTextColor")
                };
                content.Children.Add(arrowIcon);

                // Added last so the text and arrow sit above both the image and the dimming
                // overlay; reordering these Add calls changes what covers what.
                root.Children.Add(content);
                return root;
            }

            /// <summary>
            /// Reads a value from the application resources. Returns default(T) when there is no
            /// current Application or the key is missing, e.g. 0 for a font size. A stored value of
            /// another type makes the cast throw.
            /// </summary>
            private static T GetResource<T>(string key)
            {
                object value;
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                {
                    return (T)value;
                }
                return default(T);
            }
        }
    }
}
