/*
 * Builds the item templates for three promotion lists on a page whose navigation bar is hidden.
 * The constructor loads the XAML and then gives each list its template. One template is built in
 * code by a nested builder that reads page and application resources. One is taken from the page's
 * own resource dictionary. The third is built in code by a page method. Both code-built templates
 * create a fresh view tree for each item and bind it to the item's Image.Small, HaveDiscount,
 * Discount, Title, From, To, ShowPrice, PriceOld and Price properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelroVio.Controls;
using BelroVio.Models;
using BelroVio.Services;
using BelroVio.Utils;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Modules.Promotions;
using Plugin.Iconize;
using Serilog;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Promotions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PromotionsPage : ContentPage
    {
        public PromotionsPage()
        {
            // This is set before the XAML loads, so the page is already marked as having no
            // navigation bar when it is first pushed onto a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);

            // The three list fields and the page's Resources dictionary are filled here, so every
            // template assignment below must come after this call.
            InitializeComponent();

            // The XAML's inline item templates show an ImageSource, which a Promotion does not
            // have; each theme's list shows the promotion rows below instead.
            ClearPromotions.ItemTemplate = new DataTemplate(new PromotionItemTemplate(this).LoadDataTemplate);
            // The cast throws if the resource entry holds something other than a DataTemplate,
            // which would fail the page's construction.
            BoardPromotions.ItemTemplate = (DataTemplate)Resources["PromotionTemplate"];
            // Building this template does not resolve any resource; GetResource runs only when the
            // list creates an item view.
            WidePromotions.ItemTemplate = CreatePromotionItemTemplate();
        }

        /// <summary>
        /// Builds, in code, the row used by ClearPromotions. It keeps the page so that resource
        /// lookups can check the page's dictionary before the application's.
        /// </summary>
        private sealed class PromotionItemTemplate
        {
            /// <summary>
            /// This may be null; Resource then goes straight to the application dictionary.
            /// </summary>
            private readonly PromotionsPage page;

            internal PromotionItemTemplate(PromotionsPage page)
            {
                this.page = page;
            }

            /// <summary>
            /// Unlike GetResource, there is no default for a missing key. The application
            /// dictionary is read with its indexer, and each call site casts the result directly. A
            /// value of the wrong type, or a null unboxed to double or Color, throws while the row
            /// is being built.
            /// </summary>
            private object Resource(string key)
            {
                // The page dictionary wins when both dictionaries hold the key; the application
                // dictionary is read only when the page is absent or lacks it.
                if (page == null || page.Resources == null || !page.Resources.TryGetValue(key, out var value))
                    value = Application.Current.Resources[key];
                // App.xaml's font sizes are OnPlatform<double>; they give this platform's double,
                // as XAML's StaticResource would.
                return value is OnPlatform<double> size ? (double)size : value;
            }

            /// <summary>
            /// The DataTemplate calls this once for each item view it needs, so every row gets its
            /// own new Grid and controls. The bindings have no source set, so they resolve against
            /// the item the list assigns as BindingContext.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    RowSpacing = 0d,
                    Margin = new Thickness(0d)
                };
                // After the Auto column takes the arrow's width, the rest is split 35:65. For
                // example, a 400-wide row with a 60-wide arrow column gives 119 to the image and
                // 221 to the text.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(65, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                // Row 0 takes the remaining height for the content, and the Auto row 1 is sized by
                // the one-unit separator.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var image = new Image
                {
                    Margin = new Thickness(10d),
                    WidthRequest = 80d,
                    HeightRequest = 80d,
                    Aspect = Aspect.AspectFill
                };
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, 0);
                // This is a nested path, so the image stays empty when the item's Image is null.
                image.SetBinding(Image.SourceProperty, new Binding("Image.Small"));
                grid.Children.Add(image);

                var info = new StackLayout
                {
                    Margin = new Thickness(7d),
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Fill,
                    Spacing = 0d
                };
                Grid.SetRow(info, 0);
                Grid.SetColumn(info, 1);

                var discount = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = (double)Resource("H5FontSize"),
                    TextColor = (Color)Resource("OrangeColor")
                };
                discount.SetBinding(VisualElement.IsVisibleProperty, new Binding("HaveDiscount"));
                // A Discount of 20 shows as "Sconto -20%". The visibility binding above hides the
                // label entirely when HaveDiscount is false.
                discount.SetBinding(Label.TextProperty, new Binding("Discount", stringFormat: "Sconto -{0}%"));
                info.Children.Add(discount);

                var title = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = (double)Resource("H4FontSize"),
                    TextColor = (Color)Resource("PrimaryTextColor"),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                title.SetBinding(Label.TextProperty, new Binding("Title"));
                info.Children.Add(title);

                var dates = new StackLayout { Orientation = StackOrientation.Horizontal };

                var from = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = (double)Resource("SmallFontSize"),
                    TextColor = (Color)Resource("SecondaryColor")
                };
                // The date is rendered as a two-digit day, two-digit month and four-digit year,
                // joined by hyphens, after a fixed prefix.
                from.SetBinding(Label.TextProperty, new Binding("From", stringFormat: "Dal {0:dd-MM-yyyy}"));
                dates.Children.Add(from);

                var to = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = (double)Resource("SmallFontSize"),
                    TextColor = (Color)Resource("SecondaryColor")
                };
                to.SetBinding(Label.TextProperty, new Binding("To", stringFormat: "Al {0:dd-MM-yyyy}"));
                dates.Children.Add(to);

                info.Children.Add(dates);

                var prices = new StackLayout { Orientation = StackOrientation.Horizontal };
                // A single binding on the container hides both price labels together when
                // ShowPrice is false.
                prices.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowPrice"));

                var oldPrice = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextDecorations = TextDecorations.Strikethrough,
                    FontSize = (double)Resource("SmallFontSize"),
                    TextColor = (Color)Resource("DetailColor")
                };
                // The format string comes from resources; if it resolves to null, the binding
                // applies no format and shows the value's plain string.
                oldPrice.SetBinding(Label.TextProperty, new Binding("PriceOld", stringFormat: (string)Resource("FormatEuro")));
                prices.Children.Add(oldPrice);

                var price = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = (double)Resource("SmallFontSize"),
                    TextColor = (Color)Resource("OrangeColor")
                };
                price.SetBinding(Label.TextProperty, new Binding("Price", stringFormat: (string)Resource("FormatEuro")));
                prices.Children.Add(price);

                info.Children.Add(prices);
                grid.Children.Add(info);

                var arrow = new IconImage
                {
                    Margin = new Thickness(15d),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right",
                    IconSize = (double)Resource("H2FontSize"),
                    IconColor = (Color)Resource("PrimaryTextColor")
                };
                Grid.SetRow(arrow, 0);
                Grid.SetColumn(arrow, 2);
                grid.Children.Add(arrow);

                // A Label with only a height and a background colour draws a thin horizontal line
                // under the row.
                var separator = new Label
                {
                    HeightRequest = 1d,
                    BackgroundColor = (Color)Resource("GrayColor"),
                    Opacity = 0.6
                };
                Grid.SetRow(separator, 1);
                Grid.SetColumn(separator, 0);
                // Spanning all three columns makes the line run under the image, the text and the
                // arrow.
                Grid.SetColumnSpan(separator, 3);
                grid.Children.Add(separator);

                return grid;
            }
        }

        #region Template

        /// <summary>
        /// Page resources take precedence over application resources. A missing key gives
        /// default(T), such as a font size of 0 or a transparent Color. An OnPlatform value, as
        /// App.xaml's font sizes are, gives its value for this platform. A found value of another
        /// type throws InvalidCastException.
        /// </summary>
        T GetResource<T>(string key)
        {
            // Thanks to short-circuit evaluation, the application dictionary is searched only when
            // the page's dictionary lacks the key, and both lookups share the same out variable.
            if (Resources.TryGetValue(key, out var value) || Application.Current.Resources.TryGetValue(key, out value))
                return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
            return default(T);
        }

        /// <summary>
        /// Builds the card used by WidePromotions. The root Grid has no row or column definitions,
        /// so the image, overlay and text all occupy the same cell, and their order of addition
        /// sets their stacking.
        /// </summary>
        DataTemplate CreatePromotionItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var root = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(0)
                };
                // A relative basis of 1 asks for the full main-axis size inside a FlexLayout
                // parent, giving one card per line; in any other parent this has no effect.
                FlexLayout.SetBasis(root, new FlexBasis(1f, true));

                var image = new Image
                {
                    HeightRequest = 230,
                    Aspect = Aspect.AspectFill
                };
                // With no row heights defined, this 230-unit image sets the card's height, and the
                // overlay and text are laid out within it.
                image.SetBinding(Image.SourceProperty, new Binding("Image.Small"));
                root.Children.Add(image);

                // Added after the image, this covers it and dims it with a 0.65-opacity fill, so
                // the text added later stays readable on top.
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
                    HorizontalOptions = LayoutOptions.Fill,
                    Spacing = 0
                };

                var discountLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    HorizontalOptions = LayoutOptions.Center,
                    FontSize = GetResource<double>("H5FontSize"),
                    TextColor = GetResource<Color>("OrangeColor")
                };
                discountLabel.SetBinding(IsVisibleProperty, new Binding("HaveDiscount"));
                discountLabel.SetBinding(Label.TextProperty, new Binding("Discount", stringFormat: "Sconto -{0}%"));
                content.Children.Add(discountLabel);

                var titleLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = GetResource<double>("H4FontSize"),
                    TextColor = GetResource<Color>("PrimaryTextColor"),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
                content.Children.Add(titleLabel);

                var datesLayout = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal
                };

                var fromLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = GetResource<double>("ExtraSmallSize"),
                    TextColor = GetResource<Color>("SecondaryColor")
                };
                fromLabel.SetBinding(Label.TextProperty, new Binding("From", stringFormat: "Dal {0:dd-MM-yyyy}"));
                datesLayout.Children.Add(fromLabel);

                var toLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontSize = GetResource<double>("ExtraSmallSize"),
                    TextColor = GetResource<Color>("SecondaryColor")
                };
                toLabel.SetBinding(Label.TextProperty, new Binding("To", stringFormat: "Al {0:dd-MM-yyyy}"));
                datesLayout.Children.Add(toLabel);

                content.Children.Add(datesLayout);

                // Unlike the row template, this stacks the old and new prices vertically and
                // centres them.
                var pricesLayout = new StackLayout
                {
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Vertical
                };
                // This hides the whole price block when ShowPrice is false.
                pricesLayout.SetBinding(IsVisibleProperty, new Binding("ShowPrice"));

                var oldPriceLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextDecorations = TextDecorations.Strikethrough,
                    FontSize = GetResource<double>("SmallFontSize"),
                    TextColor = GetResource<Color>("DetailColor")
                };
                // A missing FormatEuro key gives null here through GetResource, and the binding
                // then shows the price unformatted.
                oldPriceLabel.SetBinding(Label.TextProperty, new Binding("PriceOld", stringFormat: GetResource<string>("FormatEuro")));
                pricesLayout.Children.Add(oldPriceLabel);

                var priceLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    FontAttributes = FontAttributes.Bold,
                    FontSize = GetResource<double>("SmallFontSize"),
                    TextColor = GetResource<Color>("OrangeColor")
                };
                priceLabel.SetBinding(Label.TextProperty, new Binding("Price", stringFormat: GetResource<string>("FormatEuro")));
                pricesLayout.Children.Add(priceLabel);

                content.Children.Add(pricesLayout);

                // This sits last in the centred stack, below the prices, rather than in a column
                // of its own.
                var arrowIcon = new IconImage
                {
                    Margin = new Thickness(15),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right",
                    IconSize = GetResource<double>("H2FontSize"),
                    IconColor = GetResource<Color>("PrimaryTextColor")
                };
                content.Children.Add(arrowIcon);

                // Adding the content last puts the text above both the image and the overlay.
                root.Children.Add(content);
                return root;
            });
        }

        #endregion
    }
}
