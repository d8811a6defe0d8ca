using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Offers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OffersPage : ContentPage
    {
        public OffersPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds one offer row bound to an item's Title, Subtitle, From, To and Image.Small, so it
        /// only works with a BindingContext that has those properties.
        /// </summary>
        private View CreateOfferItemView()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                Margin = new Thickness(0),
                ColumnSpacing = 0,
            };
            // Two equal star columns split the row in half, text and arrow on the left, image on
            // the right.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var infoLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                Spacing = 0,
            };
            Grid.SetColumn(infoLayout, 0);

            var titleLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = GetResource<double>("H4FontSize"),
                TextColor = GetResource<Color>("PrimaryTextColor"),
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
            infoLayout.Children.Add(titleLabel);

            var subtitleLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = GetResource<Color>("SecondaryColor"),
                FontSize = GetResource<double>("ExtraSmallSize"),
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            subtitleLabel.SetBinding(Label.TextProperty, new Binding("Subtitle"));
            infoLayout.Children.Add(subtitleLabel);

            var datesLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 15,
                Margin = new Thickness(0, 10),
            };

            var fromLabel = new Label
            {
                TextColor = GetResource<Color>("DetailColor"),
                FontSize = GetResource<double>("ExtraSmallSize"),
            };
            // The format applies only when From is a date; dd-MM-yyyy shows, say, 05-03-2024, with
            // the day first.
            fromLabel.SetBinding(Label.TextProperty, new Binding("From", stringFormat: "Dal {0:dd-MM-yyyy}"));
            datesLayout.Children.Add(fromLabel);

            var toLabel = new Label
            {
                TextColor = GetResource<Color>("DetailColor"),
                FontSize = GetResource<double>("ExtraSmallSize"),
            };
            toLabel.SetBinding(Label.TextProperty, new Binding("To", stringFormat: "Al {0:dd-MM-yyyy}"));
            datesLayout.Children.Add(toLabel);

            infoLayout.Children.Add(datesLayout);

            var arrowIcon = new IconImage
            {
                Margin = new Thickness(15),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Icon = "fal-angle-right",
                IconSize = GetResource<double>("H2FontSize"),
                IconColor = GetResource<Color>("PrimaryTextColor"),
            };
            // The arrow sits in the info column under the dates, not in a column of its own.
            infoLayout.Children.Add(arrowIcon);

            grid.Children.Add(infoLayout);

            var imageElement = new Image
            {
                StyleId = "ImageElement",
                Margin = new Thickness(0),
                Aspect = Aspect.AspectFill,
            };
            Grid.SetColumn(imageElement, 1);
            // Binds height to the image's own rendered width, so the thumbnail is always square;
            // the first layout pass reports Width as -1, and the height updates once the column is
            // measured.
            imageElement.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: imageElement));
            imageElement.SetBinding(Image.SourceProperty, new Binding("Image.Small"));
            grid.Children.Add(imageElement);

            return grid;
        }

        /// <summary>
        /// Looks up the page's resources first, then the application's, so a page-level key
        /// overrides an app-wide one with the same name. A missing key gives default(T): 0 for a
        /// font size and a transparent Color. A key whose value is of another type throws
        /// InvalidCastException.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (T)value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return (T)value;
            return default(T);
        }
    }
}
