/*
 * Builds the item templates for an events page that shows the same events in three list layouts.
 * The constructor first loads the XAML, then gives each list a template made in code: a plain row
 * with thumbnail, texts, dates and arrow; two mirrored two-column cards handed to an alternating
 * selector; and a full-width card where the text sits over a darkened image. Every template binds
 * the same item paths (Image.Small, Title, Subtitle, From, To). Each one reads its fonts and
 * colors from the application resources whenever a row is created, not when the page is built.
 */
using System.Linq;
using System.Windows;
using AiForms.Layouts;
using Autofac;
using BelroVio.Aspects;
using BelroVio.Controls.TemplateSelectors;
using BelroVio.Utils.Enums;
using BelroVio.ViewModels.Modules.Events;
using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Events
{
    [LogAspect(nameof(EventsPage))]
    [ScreenData(Data = ScreenDataEnum.Historicable)]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventsPage : ContentPage
    {
        #region PageLoading Handlers
        /// <summary>
        /// Partial class; its other half is generated from the page's XAML.
        /// Sets no BindingContext, so the Events, theme flag and TapEventCommand bindings resolve
        /// only once one is assigned.
        /// </summary>
        public EventsPage()
        {
            // This must run before the assignments at the end of the constructor. ClearEvents,
            // BoardEvents and WideEvents are only set once the XAML is loaded, so using them
            // earlier would hit null.
            InitializeComponent();
            #region Templates
            #region Events
            // Builds one row per event; the factory runs once for each row created, so every view
            // below is new to that row and not shared. The template is given to the clear
            // theme's list at the end of the constructor.
            DataTemplate dtEvents = new DataTemplate(() =>
            {
                // Two star columns share whatever width the Auto arrow column leaves. For example,
                // a 360-wide row whose arrow measures 60 leaves 300, split 35:65 into 105 and 195.
                // Row 0 takes the content and the Auto row 1 holds only the separator.
                Grid grid = new Grid() { RowSpacing = 0, Margin = 0 };
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(35, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(65, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

                // The fixed 80 by 80 request plus the margin of 10 makes the thumbnail take 100
                // units each way. AspectFill crops the picture rather than letting it leave bars.
                Image image = new Image()
                {
                    Margin = 10,
                    WidthRequest = 80,
                    HeightRequest = 80,
                    Aspect = Aspect.AspectFill
                };
                Grid.SetColumn(image, 0);
                Grid.SetRow(image, 0);
                // The path walks the item's Image and then Small. A null Image leaves the picture
                // empty rather than failing the row.
                image.SetBinding(Image.SourceProperty, "Image.Small");

                Label title = new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = (OnPlatform<double>)Application.Current.Resources["H4FontSize"],
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                };
                title.SetBinding(Label.TextProperty, "Title");

                Label subtitle = new Label
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = (OnPlatform<double>)Application.Current.Resources["SmallFontSize"],
                    TextColor = (Color)Application.Current.Resources["SecondaryColor"],
                    LineBreakMode = LineBreakMode.TailTruncation,
                };
                // StartAndExpand lets the subtitle take the spare height of the text stack, which
                // keeps the date line pushed to the bottom of the row.
                subtitle.SetBinding(Label.TextProperty, "Subtitle");

                Label from = new Label
                {
                    TextColor = (Color)Application.Current.Resources["DetailColor"],
                    FontSize = (OnPlatform<double>)Application.Current.Resources["ExtraSmallSize"],
                };
                // The text shows "Dal " followed by the date as day-month-year. The dd-MM-yyyy
                // format only takes effect when From is a date type.
                from.SetBinding(Label.TextProperty, "From", stringFormat: "Dal {0:dd-MM-yyyy}");

                Label to = new Label
                {
                    TextColor = (Color)Application.Current.Resources["DetailColor"],
                    FontSize = (OnPlatform<double>)Application.Current.Resources["ExtraSmallSize"],
                };
                to.SetBinding(Label.TextProperty, "To", stringFormat: "Al {0:dd-MM-yyyy}");

                // Holds the title, the subtitle and a horizontal line with both dates, placed in
                // the wider middle column.
                StackLayout textStack = new StackLayout()
                {
                    Padding = 0,
                    Spacing = 0,
                    Margin = 7,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    Children = {
                        title,
                        subtitle,
                        new StackLayout {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 15,
                            Margin = new Thickness(0,10),
                            Children = {
                                from,
                                to
                            }
                        }
                    }

                };
                Grid.SetColumn(textStack, 1);
                Grid.SetRow(textStack, 0);

                // The arrow sits in the Auto column, so its size, including the margin of 15 on
                // each side, sets how much width the two star columns share.
                IconImage goToDetail = new IconImage()
                {
                    Margin = 15,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right",
                    IconSize = (OnPlatform<double>)Application.Current.Resources["H2FontSize"],
                    IconColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                };
                Grid.SetColumn(goToDetail, 2);
                Grid.SetRow(goToDetail, 0);

                // A 1-high label with a gray background serves as a divider line under each row.
                // Spanning all three columns in row 1 draws it across the full width.
                Label separator = new Label()
                {
                    HeightRequest = 1,
                    BackgroundColor = (Color)Application.Current.Resources["GrayColor"],
                    Opacity = 0.6
                };
                Grid.SetColumn(separator, 0);
                Grid.SetRow(separator, 1);
                Grid.SetColumnSpan(separator, 3);

                grid.Children.Add(image);
                grid.Children.Add(textStack);
                grid.Children.Add(goToDetail);
                grid.Children.Add(separator);
                return grid;
            });
            #endregion
            #endregion

            // The XAML's own item templates bind Images and CanAutoScroll, which an Event does not
            // have, so each theme's list shows the rows built in code instead.
            ClearEvents.ItemTemplate = dtEvents;
            // The two cards mirror each other: the even one puts the text left and the image
            // right, and the uneven one puts the image left and the text right. Their bindings and
            // resources are the same.
            BoardEvents.ItemTemplate = new AlternateDataTemplateSelector
            {
                EvenTemplate = new DataTemplate(new EventItemTemplate().LoadDataTemplate),
                UnevenTemplate = new DataTemplate(CreateUnevenEventView)
            };
            // The factory builds a fresh WideEventItemTemplate instance once and then calls its
            // LoadDataTemplate for every row.
            WideEvents.ItemTemplate = new DataTemplate(new WideEventItemTemplate().LoadDataTemplate);
        }
        #endregion

        /// <summary>
        /// Builds the text-left, image-right card. Both columns are equal stars and there is a
        /// single row.
        /// </summary>
        private sealed class EventItemTemplate
        {
            internal object LoadDataTemplate()
            {
                // Main Grid
                var mainGrid = new Grid
                {
                    RowSpacing = 0,
                    Margin = 0,
                    ColumnSpacing = 0,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition {Width = GridLength.Star},
                        new ColumnDefinition {Width = GridLength.Star}
                    }
                };
                // Each call gets its own name scope. Because of that, the "ImageElement" name
                // registered below resolves within this card only and doesn't clash between rows.
                var nameScope = new NameScope();
                NameScope.SetNameScope(mainGrid, nameScope);

                // Content stack
                var contentStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = 0,
                    Padding = 0,
                };

                // Title
                var title = new Label()
                {
                    FontSize = (OnPlatform<double>) Application.Current.Resources["H4FontSize"],
                    TextColor = (Color) Application.Current.Resources["PrimaryTextColor"],
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalTextAlignment = TextAlignment.Center,
                };

                // Binding with just a path, like the string overload in the plain row, reads the
                // property from each row's item.
                title.SetBinding(Label.TextProperty, new Binding("Title"));

                contentStack.Children.Add(title);

                // Subtitle
                var subTitle = new Label()
                {
                    FontSize = (OnPlatform<double>) Application.Current.Resources["ExtraSmallSize"],
                    TextColor = (Color) Application.Current.Resources["SecondaryColor"],
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalTextAlignment = TextAlignment.Center,
                };

                subTitle.SetBinding(Label.TextProperty, new Binding("Subtitle"));

                contentStack.Children.Add(subTitle);

                // Horizontal date
                var horizontalDate = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 15,
                    Margin = new Thickness(0,10),
                };
                
                // Start date
                var fromDate = new Label()
                {
                    FontSize = (OnPlatform<double>) Application.Current.Resources["ExtraSmallSize"],
                    TextColor = (Color) Application.Current.Resources["DetailColor"],
                };

                fromDate.SetBinding(Label.TextProperty, new Binding("From", stringFormat: "Dal {0:dd-MM-yyyy}"));
                horizontalDate.Children.Add(fromDate);

                // End date
                var toDate = new Label()
                {
                    FontSize = (OnPlatform<double>) Application.Current.Resources["ExtraSmallSize"],
                    TextColor = (Color) Application.Current.Resources["DetailColor"],
                };

                toDate.SetBinding(Label.TextProperty, new Binding("To", stringFormat: "Al {0:dd-MM-yyyy}"));
                horizontalDate.Children.Add(toDate);
                
                contentStack.Children.Add(horizontalDate);

                // Here the arrow goes inside the text stack below the dates, rather than in a
                // column of its own as in the plain row.
                var icon = new Plugin.Iconize.IconImage
                {
                    Margin = 15,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right",
                    IconSize = (OnPlatform<double>) Application.Current.Resources["H2FontSize"],
                    IconColor = (Color) Application.Current.Resources["PrimaryTextColor"]
                };

                contentStack.Children.Add(icon);

                // No column is set, so the stack falls into the grid's defaults: column 0, row 0.
                mainGrid.Children.Add(contentStack);

                // Image
                Image image = new Image
                {
                    Margin = 0,
                    Aspect = Aspect.AspectFill,
                };

                // Width is -1 before the first layout, so HeightRequest starts at -1, meaning no
                // request. Afterwards it follows the width, so a 180-wide column gives a 180-high
                // image and the picture stays square.
                image.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: image));
                image.SetBinding(Image.SourceProperty, new Binding("Image.Small"));

                // Left 1 and top 0 put the image in the right-hand column.
                mainGrid.Children.Add(
                    image
                    , 1
                    , 0
                );

                ((INameScope)nameScope).RegisterName("ImageElement", image);
                // An existing StyleId is kept, so "ImageElement" is only a fallback identifier.
                if (image.StyleId == null)
                {
                    image.StyleId = "ImageElement";
                }

                return mainGrid;
            }
        }

        #region Methods

        /// <summary>
        /// Builds the mirrored card: the image is in column 0 and the text stack, with the arrow,
        /// is in column 1. It registers no name scope and sets StyleId directly instead, and it
        /// reads no state of the page.
        /// </summary>
        private object CreateUnevenEventView()
        {
            var image = new Image
            {
                StyleId = "ImageElement",
                Margin = new Thickness(0),
                Aspect = Aspect.AspectFill
            };
            Grid.SetColumn(image, 0);
            image.SetBinding(Image.SourceProperty, new Binding("Image.Small"));
            // As in the even card, the image's height follows its own width, which keeps it square
            // once the layout has run.
            image.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: image));

            var titleLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = (OnPlatform<double>)Application.Current.Resources["H4FontSize"],
                TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                LineBreakMode = LineBreakMode.TailTruncation
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));

            var subtitleLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = (Color)Application.Current.Resources["SecondaryColor"],
                FontSize = (OnPlatform<double>)Application.Current.Resources["ExtraSmallSize"],
                LineBreakMode = LineBreakMode.TailTruncation
            };
            subtitleLabel.SetBinding(Label.TextProperty, new Binding("Subtitle"));

            var fromLabel = new Label
            {
                TextColor = (Color)Application.Current.Resources["DetailColor"],
                FontSize = (OnPlatform<double>)Application.Current.Resources["ExtraSmallSize"]
            };
            fromLabel.SetBinding(Label.TextProperty, new Binding("From", stringFormat: "Dal {0:dd-MM-yyyy}"));

            var toLabel = new Label
            {
                TextColor = (Color)Application.Current.Resources["DetailColor"],
                FontSize = (OnPlatform<double>)Application.Current.Resources["ExtraSmallSize"]
            };
            toLabel.SetBinding(Label.TextProperty, new Binding("To", stringFormat: "Al {0:dd-MM-yyyy}"));

            var arrowIcon = new IconImage
            {
                Margin = new Thickness(15),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Icon = "fal-angle-right",
                IconSize = (OnPlatform<double>)Application.Current.Resources["H2FontSize"],
                IconColor = (Color)Application.Current.Resources["PrimaryTextColor"]
            };

            var content = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                Spacing = 0,
                Children =
                {
                    titleLabel,
                    subtitleLabel,
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            fromLabel,
                            toLabel
                        },
                        Spacing = 15,
                        Margin = new Thickness(0, 10)
                    },
                    arrowIcon
                }
            };
            // Column 1 is the right-hand half. The image was placed in column 0 above.
            Grid.SetColumn(content, 1);

            var layout = new Grid
            {
                Children =
                {
                    image,
                    content
                },
                RowSpacing = 0,
                Margin = new Thickness(0),
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                    new ColumnDefinition { Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
                }
            };
            return layout;
        }

        #endregion

        /// <summary>
        /// Builds a full-width card from three layers stacked in the same grid cell: the picture, a
        /// translucent dark overlay and the centered texts. Unlike the other templates, it reads
        /// resources through GetResource, so a missing key gives a default instead of throwing.
        /// </summary>
        private sealed class WideEventItemTemplate
        {
            internal object LoadDataTemplate()
            {
                var root = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(0)
                };
                // A relative basis of 1 asks for 100% of the main axis. When the card's parent is
                // a FlexLayout, each card takes a whole line, and other parents ignore it.
                FlexLayout.SetBasis(root, new FlexBasis(1f, true));

                // The fixed 230 height sets the card's height. The overlay and the text stack
                // share the single cell, so they stretch over the same area.
                var image = new Image
                {
                    HeightRequest = 230,
                    Aspect = Aspect.AspectFill
                };
                image.SetBinding(Image.SourceProperty, "Image.Small");
                root.Children.Add(image);

                // The overlay grid has no children. At 0.65 opacity it dims the picture so the
                // labels stay readable.
                var overlay = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(0),
                    BackgroundColor = GetResource<Color>("DarkGrayColor"),
                    Opacity = 0.65
                };
                // Children added later are drawn on top, so the order is picture, then overlay,
                // then the texts added at the end.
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

                // Being added last puts the text stack above the overlay and the picture.
                root.Children.Add(content);
                return root;
            }

            /// <summary>
            /// Reads a value from the application resources. Returns default(T) when there is no
            /// current Application or the key is missing, e.g. 0 for a font size. An OnPlatform value,
            /// as App.xaml's font sizes are, gives its value for this platform. A stored value of
            /// another type makes the cast throw.
            /// </summary>
            private static T GetResource<T>(string key)
            {
                object value;
                // The && check stops early when there is no current Application. TryGetValue
                // reports a missing key without throwing.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                {
                    // Both branches of the conditional have to become T, so the OnPlatform branch
                    // goes through its implicit conversion to T. Every other value is cast
                    // directly.
                    return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
                }
                return default(T);
            }
        }
    }
}
