/*
 * Builds, in code, the item layouts for three offer lists on the page and gives each list its
 * template in the constructor. Every layout binds the same offer values: Title, Subtitle, the From
 * and To dates, and Image.Small. The layouts differ only in arrangement. One is a row with a
 * thumbnail, one is a tile split between text and a square picture, and one is a banner with the
 * text over a dimmed picture. Colors and sizes come from resource keys, read each time an item
 * view is built. GetResource allows a missing key, but FindResource and GetStaticResource need
 * each key to exist.
 */
using BelroVio.Extensions;
using BelroVio.Helpers;
using BelroVio.Models;
using BelroVio.Services;
using BelroVio.Services.Navigation;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Modules.Offers;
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
            // This call must run first, because ClearOffers, BoardOffers and WideOffers are the
            // named lists from the XAML and are not assigned until it has loaded them.
            InitializeComponent();

            // The XAML's item templates show only the description; each theme's list shows the
            // offer rows built below instead.
            ClearOffers.ItemTemplate = CreateOfferTemplate();
            // BoardOffers and WideOffers get a DataTemplate over a method group, so the method
            // runs again for every item view the list creates. ClearOffers gets a template that
            // already wraps its own lambda.
            BoardOffers.ItemTemplate = new DataTemplate(CreateOfferItemView);
            WideOffers.ItemTemplate = new DataTemplate(LoadOfferTemplate);
        }

        /// <summary>
        /// Builds one tile for BoardOffers with two equal star columns: text, dates and arrow on
        /// the left, picture on the right. Resource values are copied into properties when the tile
        /// is built, so later changes to those resources don't reach tiles already made.
        /// </summary>
        private View CreateOfferItemView()
        {
            // Zero row and column spacing lets the picture meet the text column with no gap.
            var grid = new Grid
            {
                RowSpacing = 0,
                Margin = new Thickness(0),
                ColumnSpacing = 0,
            };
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
            // A Binding with no source resolves against the item's BindingContext, which is the
            // offer the list assigns to the view.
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
            // The stringFormat puts a fixed word before the date, written as a two-digit day,
            // two-digit month and four-digit year joined by hyphens. The To label below uses the
            // same pattern with its own word.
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

            // Here the icon sits inside the text stack, under the dates, rather than in a column
            // of its own as in the ClearOffers row.
            var arrowIcon = new IconImage
            {
                Margin = new Thickness(15),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Icon = "fal-angle-right",
                IconSize = GetResource<double>("H2FontSize"),
                IconColor = GetResource<Color>("PrimaryTextColor"),
            };
            infoLayout.Children.Add(arrowIcon);

            grid.Children.Add(infoLayout);

            // AspectFill crops the picture to fill its area rather than stretching it.
            var imageElement = new Image
            {
                StyleId = "ImageElement",
                Margin = new Thickness(0),
                Aspect = Aspect.AspectFill,
            };
            Grid.SetColumn(imageElement, 1);
            // Binding HeightRequest to the image's own Width keeps the picture square: once layout
            // gives it 180 units of width, it asks for 180 of height. Before the first layout
            // Width is -1, which as a HeightRequest means no request, so the square shape takes
            // effect on the next measure.
            imageElement.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: imageElement));
            imageElement.SetBinding(Image.SourceProperty, new Binding("Image.Small"));
            grid.Children.Add(imageElement);

            return grid;
        }

        /// <summary>
        /// Looks up the page's resources first, then the application's, so a page-level key
        /// overrides an app-wide one with the same name. A missing key gives default(T): 0 for a
        /// font size and a transparent Color. An OnPlatform value, as App.xaml's font sizes are,
        /// gives its value for this platform. A key whose value is of another type throws
        /// InvalidCastException.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value is OnPlatform<T> appOnPlatform ? appOnPlatform : (T)value;
            return default(T);
        }

        /// <summary>
        /// Builds the ClearOffers row: a thumbnail, the text block and the arrow side by side, with
        /// a thin line beneath. Its FindResource lookups throw when a key is in neither dictionary,
        /// so every key used here must be defined.
        /// </summary>
        private DataTemplate CreateOfferTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(0)
                };
                // The two star columns split whatever the Auto arrow column leaves in a 35 to 65
                // ratio. In a 400-wide row with a 60-wide arrow column, 340 remains, giving 119
                // and 221.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(65, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                // The Auto second row holds only the one-unit separator, so every row ends with a
                // line under all three columns.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var image = new Image
                {
                    Margin = new Thickness(10),
                    WidthRequest = 80,
                    HeightRequest = 80,
                    Aspect = Aspect.AspectFill
                };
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
                grid.Children.Add(infoStack);

                // The Auto third column is sized by this icon plus its margin of 15 on each side.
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

                // A Label with a background color and a HeightRequest of 1 draws as a plain line,
                // and the 0.6 opacity fades it against the row.
                var separator = new Label
                {
                    HeightRequest = 1,
                    BackgroundColor = FindResource<Color>("GrayColor"),
                    Opacity = 0.6
                };
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                Grid.SetColumnSpan(separator, 3);
                grid.Children.Add(separator);

                return grid;
            });
        }

        /// <summary>
        /// Checks the page's own resources, then falls back to the application's indexer, which
        /// throws KeyNotFoundException for a key found in neither. That fallback also needs
        /// Application.Current to be set. As in GetResource, an OnPlatform&lt;T&gt; converts to
        /// this platform's value and a value of another type throws InvalidCastException.
        /// </summary>
        private T FindResource<T>(string key)
        {
            if (Resources == null || !Resources.TryGetValue(key, out var value))
                value = Application.Current.Resources[key];
            return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
        }

        /// <summary>
        /// Same lookup and failure rules as FindResource; the WideOffers banner is the one that
        /// uses it.
        /// </summary>
        private T GetStaticResource<T>(string key)
        {
            if (Resources == null || !Resources.TryGetValue(key, out var value))
                value = Application.Current.Resources[key];
            return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
        }

        /// <summary>
        /// Builds the WideOffers banner. Every child shares the single cell of one grid, so later
        /// children draw over earlier ones. The 230-high picture sets the height, the dark grid at
        /// 0.65 opacity covers it to dim it, and the centred text stack sits on top. The object
        /// return type is what DataTemplate's factory accepts.
        /// </summary>
        private object LoadOfferTemplate()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                Margin = new Thickness(0),
                Children = { new Image
                    {
                        // Bind is chained so each element can be created and bound inside the
                        // collection initializer; the value it returns is what Children receives.
                        HeightRequest = 230, Aspect = Aspect.AspectFill }.Bind(Image.SourceProperty, "Image.Small"), new Grid
                    {
                        RowSpacing = 0,
                        Margin = new Thickness(0),
                        BackgroundColor = GetStaticResource<Color>("DarkGrayColor"),
                        Opacity = .65
                    }, new StackLayout
                    {
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.Center,
                        Spacing = 0,

                        Children = { new Label
                            {
                                HorizontalTextAlignment = TextAlignment.Center,
                                FontSize = GetStaticResource<double>("H4FontSize"),
                                TextColor = GetStaticResource<Color>("PrimaryTextColor"),
                                LineBreakMode = LineBreakMode.TailTruncation
                            }.Bind(Label.TextProperty, "Title"), new Label
                            {
                                HorizontalTextAlignment = TextAlignment. Center,
                                TextColor = GetStaticResource<Color>("SecondaryColor"),
                                FontSize = GetStaticResource<double>("SmallFontSize"),
                                LineBreakMode = LineBreakMode.TailTruncation}.Bind(Label.TextProperty, "Subtitle"), new StackLayout
                            {
                                Orientation = StackOrientation.Horizontal,
                                Spacing = 15,
                                Margin = new Thickness(0, 10),
                                Children = { new Label
                                    {
                                        // The dates use the same format strings as the other two
                                        // layouts, so all three lists show them alike.
                                        TextColor = GetStaticResource<Color>("DetailColor"),
                                        FontSize = GetStaticResource<double>("ExtraSmallSize"), }.Bind(Label. TextProperty, "From", stringFormat: "Dal {0:dd-MM-yyyy}"), new Label
                                    {
                                        TextColor = GetStaticResource<Color>("DetailColor"),
                                        FontSize = GetStaticResource<double>("ExtraSmallSize"), }.Bind(Label. TextProperty, "To", stringFormat: "Al {0:dd-MM-yyyy}")
                                }
                            }, new Plugin.Iconize.IconImage
                            {
                                Margin = new Thickness (15),
                                HorizontalOptions = LayoutOptions.CenterAndExpand,
                                Icon = "fal-angle-right",
                                IconSize = GetStaticResource<double>("H2FontSize"),
                                IconColor = GetStaticResource<Color>("PrimaryTextColor")
                            }
                        }
                    }
                }
            };
            // A relative basis of 1 asks for 100 percent of the main axis. When the banner's
            // parent is a FlexLayout, each banner therefore takes a whole line to itself.
            FlexLayout.SetBasis(grid, new FlexBasis(1f, true));
            return grid;
        }
    }
}
