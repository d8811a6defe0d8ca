using BelroVio.ApiClients.Definitions;
using BelroVio.ApiClients.Models;
using BelroVio.Resources;
using Plugin.Iconize;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Events
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventsPage : ContentPage
    {
        public EventsPage()
        {
            InitializeComponent();
            #region Templates
            #region Events
            // Builds one row per event; the factory runs once for each row created, so every view
            // below is new to that row and not shared. The template is not assigned to any list
            // here, so it only takes effect once something uses it.
            DataTemplate dtEvents = new DataTemplate(() =>
            {
                Grid grid = new Grid() { RowSpacing = 0, Margin = 0 };
                // The 35/65 star widths split the space left after the Auto arrow column, so the
                // picture column gets about a third of the width the arrow leaves.
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(35, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(65, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Star });
                // The Auto second row holds only the separator, so its height is the separator's
                // one-unit height request.
                grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

                Image item1 = new Image()
                {
                    Margin = 10,
                    WidthRequest = 80,
                    HeightRequest = 80,
                    Aspect = Aspect.AspectFill
                };
                Grid.SetColumn(item1, 0);
                Grid.SetRow(item1, 0);
                // The binding path is nested, so the bound event needs an Image member exposing
                // Small; if either is missing, the picture stays empty instead of failing.
                item1.SetBinding(Image.SourceProperty, "Image.Small");

                Label title = new Label
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = (double)Application.Current.Resources["H4FontSize"],
                    LineBreakMode = LineBreakMode.TailTruncation,
                    TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                };
                title.SetBinding(Label.TextProperty, "Title");

                Label subtitle = new Label
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = (double)Application.Current.Resources["SmallFontSize"],
                    TextColor = (Color)Application.Current.Resources["SecondaryColor"],
                    LineBreakMode = LineBreakMode.TailTruncation,
                };
                subtitle.SetBinding(Label.TextProperty, "Subtitle");

                Label from = new Label
                {
                    TextColor = (Color)Application.Current.Resources["DetailColor"],
                    FontSize = (double)Application.Current.Resources["ExtraSmallSize"],
                };
                // The format only applies to date-like values, e.g. 5 March 2024 shows "Dal
                // 05-03-2024"; a null From yields no text, so no "Dal" prefix appears either.
                from.SetBinding(Label.TextProperty, "From", stringFormat: "Dal {0:dd-MM-yyyy}");

                Label to = new Label
                {
                    TextColor = (Color)Application.Current.Resources["DetailColor"],
                    FontSize = (double)Application.Current.Resources["ExtraSmallSize"],
                };
                to.SetBinding(Label.TextProperty, "To", stringFormat: "Al {0:dd-MM-yyyy}");

                StackLayout item2 = new StackLayout()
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
                Grid.SetColumn(item2, 1);
                Grid.SetRow(item2, 0);

                IconImage goToDetail = new IconImage()
                {
                    Margin = 15,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right",
                    IconSize = (double)Application.Current.Resources["H2FontSize"],
                    IconColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                };
                Grid.SetColumn(goToDetail, 2);
                Grid.SetRow(goToDetail, 0);

                // A label with no text serves as a one-unit line, whose color comes from its
                // background.
                Label separator = new Label()
                {
                    HeightRequest = 1,
                    BackgroundColor = (Color)Application.Current.Resources["GrayColor"],
                    Opacity = 0.6
                };
                Grid.SetColumn(separator, 0);
                Grid.SetRow(separator, 1);
                // Spanning all three columns draws the line under the picture, the text and the
                // arrow together.
                Grid.SetColumnSpan(separator, 3);

                grid.Children.Add(item1);
                grid.Children.Add(item2);
                grid.Children.Add(goToDetail);
                grid.Children.Add(separator);
                return grid;
            });
            #endregion
            #endregion
        }
    }
}
