/*
 * Builds a service detail page entirely in code, with no XAML markup. Its views bind by path to
 * the page's binding context, and the IsThemeClear, IsThemeWide and IsThemeBoard flags pick which
 * header and price layout shows. The scrolling content and a booking bar are stacked below.
 */
using BelroVio.Controls;
using BelroVio.Converters;
using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BelroVio.ViewModels.Modules.Services;
using Microsoft.AppCenter.Analytics;

namespace BelroVio.Views.Modules.Services
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServicePage : ContentPage
    {
        // Named as the x:Name="PriceWide" grid of OfferPage.xaml; the points box copies its width.
        private Grid PriceWide;

        public ServicePage()
        {
            InitializeComponent();
        }

        private static object AppResource(string key)
        {
            // Throws if the key is missing; values are read once when the page is built, so later
            // theme changes don't reach these views. App.xaml's font sizes are OnPlatform<double>,
            // so those give this platform's double, as XAML's StaticResource would.
            var value = Application.Current.Resources[key];
            return value is OnPlatform<double> size ? (double)size : value;
        }

        /// <summary>
        /// The booking bar sits in the fixed second root row, outside the scroll view, so it stays
        /// on screen. Its button shows only when both IsLogged and Service.ShowBooking are true.
        /// </summary>
        private void InitializeComponent()
        {
            var negateBool = new NegateBooleanConverter();

            var serviceButtonStyle = new Style(typeof(Button));
            serviceButtonStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d });
            serviceButtonStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppResource("ButtonBackgroundColor") });
            serviceButtonStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = AppResource("ButtonTextColor") });

            var prizeWideStyle = new Style(typeof(Grid));
            prizeWideStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            prizeWideStyle.Setters.Add(new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center });
            prizeWideStyle.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10, 5) });
            prizeWideStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppResource("ButtonBackgroundColor") });

            var galleryButtonStyle = new Style(typeof(Button));
            galleryButtonStyle.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = AppResource("SmallFontSize") });
            galleryButtonStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 35d });
            galleryButtonStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(35, 7) });
            galleryButtonStyle.Setters.Add(new Setter { Property = Button.PaddingProperty, Value = new Thickness(5, 5) });
            galleryButtonStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = AppResource("ButtonBackgroundColor") });
            galleryButtonStyle.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = AppResource("ButtonTextColor") });

            var resources = new ResourceDictionary();
            resources.Add("NegateBool", negateBool);
            resources.Add("ServiceButton", serviceButtonStyle);
            resources.Add("PrizeWideStyle", prizeWideStyle);
            resources.Add("GalleryButton", galleryButtonStyle);
            Resources = resources;

            SetDynamicResource(VisualElement.BackgroundColorProperty, "BackgroundColor");
            this.SetBinding(Page.TitleProperty, "Title");

            // Header: image with the three theme variants
            var headerGrid = new Grid { RowSpacing = 0, Margin = new Thickness(0) };
            Grid.SetRow(headerGrid, 0);

            var image = new Image { HeightRequest = 230, Aspect = Aspect.AspectFill };
            image.SetBinding(Image.SourceProperty, "Service.Image.Large");
            headerGrid.Children.Add(image);

            var overlay = new Grid
            {
                RowSpacing = 0,
                Margin = new Thickness(0),
                BackgroundColor = (Color)AppResource("DarkGrayColor"),
                Opacity = 0.65
            };
            overlay.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsThemeClear", converter: negateBool));
            headerGrid.Children.Add(overlay);

            var wideGrid = new Grid
            {
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            wideGrid.SetBinding(VisualElement.IsVisibleProperty, "IsThemeWide");
            wideGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            wideGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            wideGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            wideGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var wideTitle = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = (double)AppResource("H2FontSize"),
                TextColor = (Color)AppResource("PrimaryTextColor"),
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(wideTitle, 0);
            wideTitle.SetBinding(Label.TextProperty, "Service.Title");
            wideGrid.Children.Add(wideTitle);

            var wideSubtitle = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = (Color)AppResource("SecondaryColor"),
                FontSize = (double)AppResource("SmallFontSize")
            };
            Grid.SetRow(wideSubtitle, 1);
            wideSubtitle.SetBinding(Label.TextProperty, "Service.Subtitle");
            wideGrid.Children.Add(wideSubtitle);

            var widePrizeGrid = new Grid { Margin = new Thickness(0, 15) };
            Grid.SetRow(widePrizeGrid, 2);
            widePrizeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            widePrizeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            PriceWide = new Grid { HorizontalOptions = LayoutOptions.End, Style = prizeWideStyle };
            PriceWide.SetBinding(VisualElement.IsVisibleProperty, "Service.ShowPrice");
            Grid.SetColumn(PriceWide, 0);
            var widePriceLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = (Color)AppResource("ButtonTextColor")
            };
            widePriceLabel.SetBinding(Label.FormattedTextProperty, "FormattedPrice");
            PriceWide.Children.Add(widePriceLabel);
            widePrizeGrid.Children.Add(PriceWide);

            var widePoints = new Grid { HorizontalOptions = LayoutOptions.Start, Style = prizeWideStyle };
            widePoints.SetBinding(VisualElement.IsVisibleProperty, "Service.ShowPoints");
            Grid.SetColumn(widePoints, 1);
            widePoints.SetBinding(VisualElement.WidthRequestProperty, new Binding("Width", source: PriceWide));
            var widePointsLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = (Color)AppResource("ButtonTextColor")
            };
            widePointsLabel.SetBinding(Label.FormattedTextProperty, "FormattedPoints");
            widePoints.Children.Add(widePointsLabel);
            widePrizeGrid.Children.Add(widePoints);
            wideGrid.Children.Add(widePrizeGrid);

            var promotionBanner = new StackLayout
            {
                BackgroundColor = (Color)AppResource("OrangeColor"),
                Margin = new Thickness(0, 15, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 5)
            };
            Grid.SetRow(promotionBanner, 3);
            promotionBanner.SetBinding(VisualElement.IsVisibleProperty, "Service.IsInPromotion");
            promotionBanner.Children.Add(new Label
            {
                FontSize = (double)AppResource("SmallFontSize"),
                TextColor = (Color)AppResource("WhiteColor"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                Text = "IN PROMOZIONE"
            });
            wideGrid.Children.Add(promotionBanner);
            headerGrid.Children.Add(wideGrid);

            var footerGrid = new Grid
            {
                Margin = new Thickness(20),
                ColumnSpacing = 0,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Fill
            };
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var boardGrid = new Grid { RowSpacing = 0 };
            Grid.SetColumn(boardGrid, 0);
            boardGrid.SetBinding(VisualElement.IsVisibleProperty, "IsThemeBoard");
            boardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            boardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            boardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var boardTitle = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = (double)AppResource("H2FontSize"),
                TextColor = (Color)AppResource("PrimaryTextColor"),
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(boardTitle, 0);
            boardTitle.SetBinding(Label.TextProperty, "Service.Title");
            boardGrid.Children.Add(boardTitle);

            var boardSubtitle = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = (Color)AppResource("SecondaryColor"),
                FontSize = (double)AppResource("SmallFontSize")
            };
            Grid.SetRow(boardSubtitle, 1);
            boardSubtitle.SetBinding(Label.TextProperty, "Service.Subtitle");
            boardGrid.Children.Add(boardSubtitle);

            var boardBar = new Label
            {
                Margin = new Thickness(0, 15),
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = (Color)AppResource("HeaderBackgroundColor"),
                HeightRequest = 5,
                WidthRequest = 50
            };
            Grid.SetRow(boardBar, 2);
            boardGrid.Children.Add(boardBar);
            footerGrid.Children.Add(boardGrid);

            var promotionIconStack = new StackLayout
            {
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End,
                Padding = new Thickness(5)
            };
            Grid.SetColumn(promotionIconStack, 1);
            promotionIconStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsThemeWide", converter: negateBool));

            var promotionCircle = new CircleFrame
            {
                BackgroundColor = (Color)AppResource("OrangeColor"),
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };
            promotionCircle.SetBinding(VisualElement.IsVisibleProperty, "Service.IsInPromotion");
            promotionCircle.SetValue(CircleFrame.SizeProperty, 40d);
            promotionCircle.Content = new IconImage
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Icon = "fal-percent",
                IconColor = (Color)AppResource("WhiteColor"),
                BackgroundColor = Color.Transparent,
                IconSize = 20
            };
            promotionIconStack.Children.Add(promotionCircle);
            footerGrid.Children.Add(promotionIconStack);
            headerGrid.Children.Add(footerGrid);

            // Body
            var bodyGrid = new Grid { RowSpacing = 0, Margin = new Thickness(0) };
            Grid.SetRow(bodyGrid, 1);
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            bodyGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var clearGalleryGrid = new Grid();
            Grid.SetRow(clearGalleryGrid, 0);
            clearGalleryGrid.SetBinding(VisualElement.IsVisibleProperty, "IsThemeClear");
            var clearGalleryButton = new Button { Style = galleryButtonStyle, Text = "Visualizza Galleria" };
            clearGalleryButton.SetBinding(VisualElement.IsVisibleProperty, "HaveGallery");
            Grid.SetRow(clearGalleryButton, 0);
            clearGalleryButton.SetBinding(Button.CommandProperty, "OpenGalleryCommand");
            clearGalleryGrid.Children.Add(clearGalleryButton);
            bodyGrid.Children.Add(clearGalleryGrid);

            var prizeGrid = new Grid { RowSpacing = 0, Margin = new Thickness(0), Padding = new Thickness(0) };
            Grid.SetRow(prizeGrid, 1);
            prizeGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsThemeWide", converter: negateBool));

            var clearPrizeGrid = new Grid { Padding = new Thickness(20, 5) };
            clearPrizeGrid.SetBinding(VisualElement.IsVisibleProperty, "IsThemeClear");
            var clearPrizeColumns = new Grid
            {
                Margin = new Thickness(0, 10),
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            clearPrizeColumns.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(60, GridUnitType.Star) });
            clearPrizeColumns.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40, GridUnitType.Star) });

            var clearTitleStack = new StackLayout { Orientation = StackOrientation.Vertical };
            Grid.SetColumn(clearTitleStack, 0);
            var clearTitle = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = (double)AppResource("H3FontSize"),
                TextColor = (Color)AppResource("PrimaryTextColor"),
                FontAttributes = FontAttributes.Bold
            };
            clearTitle.SetBinding(Label.TextProperty, "Service.Title");
            clearTitleStack.Children.Add(clearTitle);
            var clearPrice = new Label { TextColor = (Color)AppResource("DetailColor") };
            clearPrice.SetBinding(VisualElement.IsVisibleProperty, "Service.ShowPrice");
            clearPrice.SetBinding(Label.FormattedTextProperty, "FormattedPrice");
            clearTitleStack.Children.Add(clearPrice);
            clearPrizeColumns.Children.Add(clearTitleStack);

            var clearPointsStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = (Color)AppResource("ButtonBackgroundColor"),
                HeightRequest = 40
            };
            clearPointsStack.SetBinding(VisualElement.IsVisibleProperty, "Service.ShowPoints");
            Grid.SetColumn(clearPointsStack, 1);
            var clearPoints = new Label
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = (Color)AppResource("ButtonTextColor")
            };
            clearPoints.SetBinding(Label.FormattedTextProperty, "FormattedPoints");
            clearPointsStack.Children.Add(clearPoints);
            clearPrizeColumns.Children.Add(clearPointsStack);
            clearPrizeGrid.Children.Add(clearPrizeColumns);
            prizeGrid.Children.Add(clearPrizeGrid);

            var boardPrizeGrid = new Grid
            {
                Padding = new Thickness(20, 5),
                BackgroundColor = (Color)AppResource("GrayColor")
            };
            boardPrizeGrid.SetBinding(VisualElement.IsVisibleProperty, "IsThemeBoard");
            var boardPrizeStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 15,
                Margin = new Thickness(0, 10)
            };
            var boardPrice = new Label { TextColor = (Color)AppResource("DetailColor") };
            boardPrice.SetBinding(VisualElement.IsVisibleProperty, "Service.ShowPrice");
            boardPrice.SetBinding(Label.FormattedTextProperty, "FormattedPrice");
            boardPrizeStack.Children.Add(boardPrice);
            var boardPoints = new Label { TextColor = (Color)AppResource("DetailColor") };
            boardPoints.SetBinding(VisualElement.IsVisibleProperty, "Service.ShowPoints");
            boardPoints.SetBinding(Label.FormattedTextProperty, "FormattedPoints");
            boardPrizeStack.Children.Add(boardPoints);
            boardPrizeGrid.Children.Add(boardPrizeStack);
            prizeGrid.Children.Add(boardPrizeGrid);
            bodyGrid.Children.Add(prizeGrid);

            var galleryGrid = new Grid();
            Grid.SetRow(galleryGrid, 2);
            galleryGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsThemeClear", converter: negateBool));
            var galleryButton = new Button { Style = galleryButtonStyle, Text = "Visualizza Galleria" };
            galleryButton.SetBinding(VisualElement.IsVisibleProperty, "HaveGallery");
            galleryButton.SetBinding(Button.CommandProperty, "OpenGalleryCommand");
            galleryGrid.Children.Add(galleryButton);
            bodyGrid.Children.Add(galleryGrid);

            var description = new Label
            {
                Margin = new Thickness(20, 10),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(description, 3);
            description.SetBinding(Label.TextProperty, "Service.Description");
            description.SetDynamicResource(Label.TextColorProperty, "DetailColor");
            bodyGrid.Children.Add(description);

            var shareGrid = new Grid();
            Grid.SetRow(shareGrid, 4);
            shareGrid.SetBinding(VisualElement.IsVisibleProperty, "Service.ShowBooking");
            var shareButton = new Button
            {
                Text = "Condividi",
                Margin = new Thickness(35, 15),
                Style = (Style)AppResource("ShareButton")
            };
            shareButton.SetBinding(Button.CommandProperty, "ShareCommand");
            shareGrid.Children.Add(shareButton);
            bodyGrid.Children.Add(shareGrid);

            var contentGrid = new Grid { RowSpacing = 0 };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(250) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.Children.Add(headerGrid);
            contentGrid.Children.Add(bodyGrid);

            var scrollView = new ScrollView { Content = contentGrid };
            Grid.SetRow(scrollView, 0);

            // Booking bar
            var bookingGrid = new Grid();
            Grid.SetRow(bookingGrid, 1);
            bookingGrid.SetBinding(VisualElement.IsVisibleProperty, "IsLogged");
            var bookingButton = new Button
            {
                Text = "PRENOTA",
                Margin = new Thickness(20, 10),
                Style = (Style)AppResource("ShareButton")
            };
            bookingButton.SetBinding(Button.CommandProperty, "RequestBookingCommand");
            bookingButton.SetBinding(VisualElement.IsVisibleProperty, "Service.ShowBooking");
            bookingGrid.Children.Add(bookingButton);

            var rootGrid = new Grid { RowSpacing = 0 };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.Children.Add(scrollView);
            rootGrid.Children.Add(bookingGrid);

            Content = rootGrid;
        }
    }
}
