using Acr.UserDialogs;
using BelroVio.Common;
using BelroVio.Models.Events;
using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Events
{
    public partial class EventsPage
    {
        #region Methods

        /// <summary>
        /// Builds one list entry; it is called as a template factory, so each call must return a
        /// fresh view tree.
        /// </summary>
        private object LoadDataTemplate()
        {
            var image = new Image
            {
                StyleId = "ImageElement",
                Margin = new Thickness(0),
                Aspect = Aspect.AspectFill
            };
            // Two equal star columns split the row in half, so the cover always takes half the
            // entry's width.
            Grid.SetColumn(image, 0);
            // Binds to a nested path; a null Image on the item leaves the picture empty.
            image.SetBinding(Image.SourceProperty, new Binding("Image.Small"));
            // Height follows the image's own rendered width, keeping the picture square whatever
            // the column width becomes.
            image.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: image));

            // Resource lookups cast directly, so a missing or differently typed key throws when
            // the template is built.
            var titleLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = (double)Application.Current.Resources["H4FontSize"],
                TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                LineBreakMode = LineBreakMode.TailTruncation
            };
            titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));

            var subtitleLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = (Color)Application.Current.Resources["SecondaryColor"],
                FontSize = (double)Application.Current.Resources["ExtraSmallSize"],
                LineBreakMode = LineBreakMode.TailTruncation
            };
            subtitleLabel.SetBinding(Label.TextProperty, new Binding("Subtitle"));

            var fromLabel = new Label
            {
                TextColor = (Color)Application.Current.Resources["DetailColor"],
                FontSize = (double)Application.Current.Resources["ExtraSmallSize"]
            };
            // Dates render as day-month-year with Italian prefixes, e.g. a From of 3 March 2024
            // shows "Dal 03-03-2024".
            fromLabel.SetBinding(Label.TextProperty, new Binding("From", stringFormat: "Dal {0:dd-MM-yyyy}"));

            var toLabel = new Label
            {
                TextColor = (Color)Application.Current.Resources["DetailColor"],
                FontSize = (double)Application.Current.Resources["ExtraSmallSize"]
            };
            toLabel.SetBinding(Label.TextProperty, new Binding("To", stringFormat: "Al {0:dd-MM-yyyy}"));

            var arrowIcon = new IconImage
            {
                Margin = new Thickness(15),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Icon = "fal-angle-right",
                IconSize = (double)Application.Current.Resources["H2FontSize"],
                IconColor = (Color)Application.Current.Resources["PrimaryTextColor"]
            };

            // The arrow sits inside the text column, below the dates, rather than in a column of
            // its own.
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
            // Column index 1 places the text beside the image set to column 0.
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
    }
}
