namespace BelroVio.Views.Modules.Services
{
    #region Usings
    using Xamarin.Forms;
    #endregion

    public partial class ServiceCategoriesPage : ContentPage
    {
        // Template for a single service category
        protected DataTemplate CategoryTemplate => new DataTemplate(CreateAllViews);

        /// <summary>
        /// Builds one row: text column on the left, image on the right, each taking half the width.
        /// Resource lookups throw if a key is absent from the application resources.
        /// </summary>
        protected Grid CreateAllViews()
        {
            var grid = new Grid();

            // Zero spacing and margin let the image touch the row edges and its neighbours.
            grid.RowSpacing = 0;
            grid.Margin = new Xamarin.Forms.Thickness(0);
            grid.ColumnSpacing = 0;

            // Both columns are 1 star, so a 360-wide row splits 180/180.
            grid.ColumnDefinitions.Add(
                new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });

            grid.ColumnDefinitions.Add(
                new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });

            // CenterAndExpand keeps the name, count and chevron vertically centred against the
            // square image's height.
            var titleStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Xamarin.Forms.Thickness(0),
                Spacing = 0
            };

            var nameLabel = new Label
            {
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                FontSize = (double)Xamarin.Forms.Application.Current.Resources["H4FontSize"],
                TextColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"],
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            nameLabel.SetBinding(Label.TextProperty, "Name");
            titleStack.Children.Add(nameLabel);

            var countLabel = new Label
            {
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                TextColor = (Color)Xamarin.Forms.Application.Current.Resources["SecondaryColor"],
                FontSize = (double)Xamarin.Forms.Application.Current.Resources["ExtraSmallSize"],
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            // Count is bound straight to Text, so a number arrives as its string form.
            countLabel.SetBinding(Label.TextProperty, "Count");
            titleStack.Children.Add(countLabel);

            // chevron
            titleStack.Children.Add(new Plugin.Iconize.IconImage
            {
                Margin = new Xamarin.Forms.Thickness(15),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Icon = "fal-angle-right",
                IconSize = (double)Xamarin.Forms.Application.Current.Resources["H2FontSize"],
                IconColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"]
            });

            grid.Children.Add(titleStack, 0, 0);

            var imageElement = new Image
            {
                StyleId = "ImageElement",
                Margin = new Xamarin.Forms.Thickness(0),
                Aspect = Xamarin.Forms.Aspect.AspectFill
            };
            // Height follows the image's own laid-out Width, so the cell stays square whatever the
            // column width; a 180-wide column gives a 180-high image. AspectFill then crops the
            // picture to fill that square.
            imageElement.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: imageElement));
            // Binds to the nested Small property of the item's Image; a null Image leaves the
            // source unset.
            imageElement.SetBinding(Image.SourceProperty, "Image.Small");

            grid.Children.Add(imageElement, 1, 0);

            return grid;
        }
    }
}
