namespace BelroVio.Views.Modules.Events
{
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;

    public partial class EventsPage : ContentPage
    {
        private sealed class EventItemTemplate
        {
            /// <summary>
            /// This builds one list row as a two-column grid with equal widths. The text stack sits
            /// in column 0 and the image in column 1, so each gets half the row.
            /// </summary>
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
                // A new name scope per template instance lets every row register "ImageElement"
                // without clashing with the same name in other rows.
                var mainGridName = new NameScope();
                NameScope.SetNameScope(mainGrid, mainGridName);

                // Content Grid
                var contentGrid = new StackLayout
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
                    FontSize = (double) Application.Current.Resources["H4FontSize"],
                    TextColor = (Color) Application.Current.Resources["PrimaryTextColor"],
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalTextAlignment = TextAlignment.Center,
                };

                title.SetBinding(Label.TextProperty, new Binding("Title"));

                contentGrid.Children.Add(title);

                // Subtitle
                var subTitle = new Label()
                {
                    FontSize = (double) Application.Current.Resources["ExtraSmallSize"],
                    TextColor = (Color) Application.Current.Resources["SecondaryColor"],
                    LineBreakMode = LineBreakMode.TailTruncation,
                    HorizontalTextAlignment = TextAlignment.Center,
                };

                subTitle.SetBinding(Label.TextProperty, new Binding("Subtitle"));

                contentGrid.Children.Add(subTitle);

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
                    FontSize = (double) Application.Current.Resources["ExtraSmallSize"],
                    TextColor = (Color) Application.Current.Resources["DetailColor"],
                };

                // The start date prints as "Dal " plus day-month-year, such as "Dal 05-03-2024".
                // The same pattern with "Al " is used for the end date below.
                fromDate.SetBinding(Label.TextProperty, new Binding("From", stringFormat: "Dal {0:dd-MM-yyyy}"));
                horizontalDate.Children.Add(fromDate);

                // End date
                var toDate = new Label()
                {
                    FontSize = (double) Application.Current.Resources["ExtraSmallSize"],
                    TextColor = (Color) Application.Current.Resources["DetailColor"],
                };

                toDate.SetBinding(Label.TextProperty, new Binding("To", stringFormat: "Al {0:dd-MM-yyyy}"));
                horizontalDate.Children.Add(toDate);
                
                contentGrid.Children.Add(horizontalDate);

                var icon = new Plugin.Iconize.IconImage
                {
                    Margin = 15,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right",
                    IconSize = (double) Application.Current.Resources["H2FontSize"],
                    IconColor = (Color) Application.Current.Resources["PrimaryTextColor"]
                };

                contentGrid.Children.Add(icon);

                mainGrid.Children.Add(contentGrid);

                // Image
                Image image = new Image
                {
                    Margin = 0,
                    Aspect = Aspect.AspectFill,
                };

                // Binding HeightRequest to the image's own Width keeps the thumbnail square: once
                // layout gives it a width of 120, its height request becomes 120 too. It depends
                // on Width being assigned by layout first, so the first pass may size it
                // differently.
                image.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: image));
                image.SetBinding(Image.SourceProperty, new Binding("Image.Small"));

                // This places the image in column 1, row 0; the content stack added earlier
                // defaults to column 0.
                mainGrid.Children.Add(
                    image
                    , 1
                    , 0
                );

                // This registers the image under a name that can be looked up in this row's scope.
                // The StyleId is set only when empty, so an id already on the element is kept.
                mainGridName.RegisterName("ImageElement", image);
                if (image.StyleId == null)
                {
                    image.StyleId = "ImageElement";
                }

                return mainGrid;
            }
        }
    }
}
