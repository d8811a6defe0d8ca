/*
 * Builds, entirely in code, a page that lists service categories and services in one of three
 * visual styles. InitializeComponent fills the page resource dictionary with paired row templates
 * and two AlternateDataTemplateSelectors, then lays out a two-row root grid: an auto-height
 * description header, and three theme grids stacked in the same second row whose visibility binds
 * to IsThemeClear, IsThemeBoard and IsThemeWide. Each theme grid scrolls a stack of two
 * RepeatableWrapLayouts, one fed from ServiceCategories with TapServiceCategoryCommand and one
 * from Services with TapServiceCommand. Item views come from small loader objects wrapped in
 * DataTemplates, so the builder methods below run only when a template is turned into a view, not
 * while the page is built. The builders read styling in several ways (direct casts of application
 * resources, FindResource, GetStaticResource, a StaticResource extension), which differ in lookup
 * order and in how a missing key fails.
 */
using System;
using System.Reflection;
using System.Timers;
using AiForms.Layouts;
using Autofac;
using BelroVio.Controls.TemplateSelectors;
using BelroVio.Models;
using BelroVio.Services;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Modules.Services;
using FFImageLoading.Forms;
using Plugin.Iconize;
using Serilog;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace BelroVio.Views.Modules.Services
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\Modules\\Services\\ServiceCategoriesPage.xaml")]
    public partial class ServiceCategoriesPage : ContentPage
    {
        /// <summary>
        /// Code-behind for the page; layout and bindings come from InitializeComponent below, which
        /// builds in code what a XAML file would (the page has none), with the item templates made
        /// by the builders further down.
        /// </summary>
        public ServiceCategoriesPage()
        {
            // Loads the layout; named elements are null until this runs.
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here: each loader's parentValues is assigned after its DataTemplate exists
        /// because the array holds that template, which works only because a DataTemplate does not
        /// call its factory until a view is requested. The selectors are registered before the
        /// board layouts that take them as ItemTemplate. All three theme grids sit in row 1; if
        /// more than one visibility flag is true they overlap, and the one added last draws on top.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;

            var evenTemplateLoader = new EvenServiceTemplateLoader { root = this };
            var evenTemplate = new DataTemplate(evenTemplateLoader.LoadDataTemplate);
            evenTemplateLoader.parentValues = new object[] { evenTemplate, resources, this };
            resources.Add("EvenTemplate", evenTemplate);

            var unevenTemplateLoader = new UnevenServiceTemplateLoader { root = this };
            var unevenTemplate = new DataTemplate(unevenTemplateLoader.LoadDataTemplate);
            unevenTemplateLoader.parentValues = new object[] { unevenTemplate, resources, this };
            resources.Add("UnevenTemplate", unevenTemplate);

            var alternateColorSelector = new AlternateDataTemplateSelector
            {
                EvenTemplate = evenTemplate,
                UnevenTemplate = unevenTemplate
            };
            resources.Add("AlternateColorDataTemplateSelector", alternateColorSelector);

            var evenCategoryTemplateLoader = new EvenCategoryTemplateLoader { root = this };
            var evenCategoryTemplate = new DataTemplate(evenCategoryTemplateLoader.LoadDataTemplate);
            evenCategoryTemplateLoader.parentValues = new object[] { evenCategoryTemplate, resources, this };
            resources.Add("EvenCategoryTemplate", evenCategoryTemplate);

            var unevenCategoryTemplateLoader = new UnevenCategoryTemplateLoader { root = this };
            var unevenCategoryTemplate = new DataTemplate(unevenCategoryTemplateLoader.LoadDataTemplate);
            unevenCategoryTemplateLoader.parentValues = new object[] { unevenCategoryTemplate, resources, this };
            resources.Add("UnevenCategoryTemplate", unevenCategoryTemplate);

            var alternateCategoriesSelector = new AlternateDataTemplateSelector
            {
                EvenTemplate = evenCategoryTemplate,
                UnevenTemplate = unevenCategoryTemplate
            };
            resources.Add("AlternateCategoriesDataTemplateSelector", alternateCategoriesSelector);

            this.SetBinding(TitleProperty, "Title");
            SetDynamicResource(BackgroundColorProperty, "BackgroundColor");

            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            // Header with the page description
            var headerGrid = new Grid();
            Grid.SetRow(headerGrid, 0);
            var descriptionLabel = new Label
            {
                Margin = new Thickness(20),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = (OnPlatform<double>)Application.Current.Resources["SmallFontSize"]
            };
            descriptionLabel.SetBinding(Label.TextProperty, "Description");
            descriptionLabel.SetDynamicResource(Label.TextColorProperty, "DetailColor");
            headerGrid.Children.Add(descriptionLabel);
            rootGrid.Children.Add(headerGrid);

            // Clear theme
            var clearThemeGrid = new Grid();
            Grid.SetRow(clearThemeGrid, 1);
            clearThemeGrid.SetBinding(IsVisibleProperty, "IsThemeClear");
            var clearThemeScroll = new ScrollView();
            var clearThemeStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            var clearCategoriesLayout = new RepeatableWrapLayout();
            clearCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCategoryCommand");
            clearCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "ServiceCategories");
            clearCategoriesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            clearCategoriesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            clearCategoriesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            var clearCategoriesTemplateLoader = new ClearCategoryTemplateLoader { root = this };
            var clearCategoriesTemplate = new DataTemplate(clearCategoriesTemplateLoader.LoadDataTemplate);
            clearCategoriesTemplateLoader.parentValues = new object[]
            {
                clearCategoriesTemplate, clearCategoriesLayout, clearThemeStack, clearThemeScroll, clearThemeGrid, rootGrid, this
            };
            clearCategoriesLayout.SetValue(RepeatableWrapLayout.ItemTemplateProperty, clearCategoriesTemplate);
            clearThemeStack.Children.Add(clearCategoriesLayout);

            var clearServicesLayout = new RepeatableWrapLayout();
            clearServicesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCommand");
            clearServicesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "Services");
            clearServicesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            clearServicesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            clearServicesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            var clearServicesTemplateLoader = new ClearServiceTemplateLoader { root = this };
            var clearServicesTemplate = new DataTemplate(clearServicesTemplateLoader.LoadDataTemplate);
            clearServicesTemplateLoader.parentValues = new object[]
            {
                clearServicesTemplate, clearServicesLayout, clearThemeStack, clearThemeScroll, clearThemeGrid, rootGrid, this
            };
            clearServicesLayout.SetValue(RepeatableWrapLayout.ItemTemplateProperty, clearServicesTemplate);
            clearThemeStack.Children.Add(clearServicesLayout);

            clearThemeScroll.Content = clearThemeStack;
            clearThemeGrid.Children.Add(clearThemeScroll);
            rootGrid.Children.Add(clearThemeGrid);

            // Board theme
            var boardThemeGrid = new Grid();
            Grid.SetRow(boardThemeGrid, 1);
            boardThemeGrid.SetBinding(IsVisibleProperty, "IsThemeBoard");
            var boardThemeScroll = new ScrollView();
            var boardThemeStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            var boardCategoriesLayout = new RepeatableWrapLayout();
            boardCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCategoryCommand");
            boardCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "ServiceCategories");
            boardCategoriesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            boardCategoriesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            boardCategoriesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            boardCategoriesLayout.ItemTemplate = alternateCategoriesSelector;
            boardThemeStack.Children.Add(boardCategoriesLayout);

            var boardServicesLayout = new RepeatableWrapLayout();
            boardServicesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCommand");
            boardServicesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "Services");
            boardServicesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            boardServicesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            boardServicesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            boardServicesLayout.ItemTemplate = alternateColorSelector;
            boardThemeStack.Children.Add(boardServicesLayout);

            boardThemeScroll.Content = boardThemeStack;
            boardThemeGrid.Children.Add(boardThemeScroll);
            rootGrid.Children.Add(boardThemeGrid);

            // Wide theme
            var wideThemeGrid = new Grid();
            Grid.SetRow(wideThemeGrid, 1);
            wideThemeGrid.SetBinding(IsVisibleProperty, "IsThemeWide");
            var wideThemeScroll = new ScrollView();
            var wideThemeStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                Margin = new Thickness(0),
                Padding = new Thickness(0)
            };

            var wideCategoriesLayout = new RepeatableWrapLayout();
            wideCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCategoryCommand");
            wideCategoriesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "ServiceCategories");
            wideCategoriesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            wideCategoriesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            wideCategoriesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            var wideCategoriesTemplateLoader = new WideCategoryTemplateLoader { root = this };
            var wideCategoriesTemplate = new DataTemplate(wideCategoriesTemplateLoader.LoadDataTemplate);
            wideCategoriesTemplateLoader.parentValues = new object[]
            {
                wideCategoriesTemplate, wideCategoriesLayout, wideThemeStack, wideThemeScroll, wideThemeGrid, rootGrid, this
            };
            wideCategoriesLayout.SetValue(RepeatableWrapLayout.ItemTemplateProperty, wideCategoriesTemplate);
            wideThemeStack.Children.Add(wideCategoriesLayout);

            var wideServicesLayout = new RepeatableWrapLayout();
            wideServicesLayout.SetBinding(RepeatableWrapLayout.ItemTapCommandProperty, "TapServiceCommand");
            wideServicesLayout.SetBinding(RepeatableWrapLayout.ItemsSourceProperty, "Services");
            wideServicesLayout.SetValue(WrapLayout.SpacingProperty, 0d);
            wideServicesLayout.SetValue(WrapLayout.UniformColumnsProperty, 1);
            wideServicesLayout.SetValue(WrapLayout.IsSquareProperty, false);
            var wideServicesTemplateLoader = new WideServiceTemplateLoader { root = this };
            var wideServicesTemplate = new DataTemplate(wideServicesTemplateLoader.LoadDataTemplate);
            wideServicesTemplateLoader.parentValues = new object[]
            {
                wideServicesTemplate, wideServicesLayout, wideThemeStack, wideThemeScroll, wideThemeGrid, rootGrid, this
            };
            wideServicesLayout.SetValue(RepeatableWrapLayout.ItemTemplateProperty, wideServicesTemplate);
            wideThemeStack.Children.Add(wideServicesLayout);

            wideThemeScroll.Content = wideThemeStack;
            wideThemeGrid.Children.Add(wideThemeScroll);
            rootGrid.Children.Add(wideThemeGrid);

            Content = rootGrid;
        }

        // The template loaders InitializeComponent uses: root is this page, and parentValues are
        // the objects above the template, where ClearCategoryTemplateLoader looks up its
        // resources. Each loader makes one item view with the builder below.
        private abstract class TemplateLoader
        {
            /// <summary>
            /// Set in each object initializer before the loader's DataTemplate is created, so it is
            /// already set when the template first asks a loader for a view.
            /// </summary>
            internal ServiceCategoriesPage root;
            /// <summary>
            /// The objects above the template, nearest first: for the Clear and Wide loaders that
            /// is the template, its wrap layout, stack, scroll view, theme grid, root grid and
            /// page; for the Even and Uneven loaders it is the template, the resource dictionary
            /// and the page.
            /// </summary>
            internal object[] parentValues;
        }

        /// <summary>
        /// Even service rows put the text in column 0 and the picture in column 1; the uneven row
        /// mirrors this, so rows picked alternately by the selector swap sides.
        /// </summary>
        private sealed class EvenServiceTemplateLoader : TemplateLoader { internal object LoadDataTemplate() => root.CreateEvenServiceView(); }
        /// <summary>
        /// Builds through a fresh UnevenServiceItemTemplate on each call, so that row reads styling
        /// only from application resources and never from this page.
        /// </summary>
        private sealed class UnevenServiceTemplateLoader : TemplateLoader { internal object LoadDataTemplate() => new UnevenServiceItemTemplate().LoadDataTemplate(); }
        private sealed class EvenCategoryTemplateLoader : TemplateLoader { internal object LoadDataTemplate() => root.CreateEvenCategoryView(); }
        /// <summary>
        /// The uneven category row mirrors the even one: picture on the left, name and count on the
        /// right.
        /// </summary>
        private sealed class UnevenCategoryTemplateLoader : TemplateLoader { internal object LoadDataTemplate() => root.CreateUnevenCategoryView(); }
        private sealed partial class ClearCategoryTemplateLoader : TemplateLoader { }
        /// <summary>
        /// Used only by the clear theme's Services layout; the board theme gets its service rows
        /// from the alternating selector instead.
        /// </summary>
        private sealed class ClearServiceTemplateLoader : TemplateLoader { internal object LoadDataTemplate() => root.CreateClearServiceView(); }
        /// <summary>
        /// Wide loaders produce full-width tiles with the picture under a dimming overlay rather
        /// than side-by-side rows.
        /// </summary>
        private sealed class WideCategoryTemplateLoader : TemplateLoader { internal object LoadDataTemplate() => root.LoadWideCategoryTemplate(); }
        private sealed class WideServiceTemplateLoader : TemplateLoader { internal object LoadDataTemplate() => root.LoadWideServiceTemplate(); }

        /// <summary>
        /// Builds one service row. All bindings resolve against the row's BindingContext.
        /// </summary>
        private View CreateEvenServiceView() {
            // Zero spacing and margin let the picture meet the row edges, so alternating rows butt
            // together with no gaps.
            var grid = new Grid {
                RowSpacing = 0,
                Margin = new Thickness(0),
                ColumnSpacing = 0
            };
            // Two equal star columns split the row in half; a 360-wide row gives each column 180.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var textStack = new StackLayout {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                Spacing = 0
            };
            // Text on the left here; UnevenServiceItemTemplate puts it in column 1 to mirror this
            // row.
            Grid.SetColumn(textStack, 0);

            var promotionLabel = new Label();
            // The label shows only while the item's IsInPromotion is true; a hidden child takes no
            // room in the StackLayout, so the title moves up.
            promotionLabel.SetBinding(VisualElement.IsVisibleProperty, "IsInPromotion");
            promotionLabel.HorizontalTextAlignment = TextAlignment.Center;
            // FindResource tries the page dictionary first; since InitializeComponent puts only
            // templates and selectors there, these style keys come from the application resources.
            promotionLabel.FontSize = FindResource<double>("SmallFontSize");
            promotionLabel.TextColor = FindResource<Color>("OrangeColor");
            promotionLabel.Margin = new Thickness(0, 0, 0, 15);
            promotionLabel.Text = "IN PROMOZIONE";
            textStack.Children.Add(promotionLabel);

            // TailTruncation keeps the title on one line and cuts long text with an ellipsis at
            // the end.
            var titleLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = FindResource<double>("H4FontSize"),
                TextColor = FindResource<Color>("PrimaryTextColor"),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            titleLabel.SetBinding(Label.TextProperty, "Title");
            textStack.Children.Add(titleLabel);

            var subtitleLabel = new Label {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = FindResource<Color>("SecondaryColor"),
                FontSize = FindResource<double>("ExtraSmallSize"),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");
            textStack.Children.Add(subtitleLabel);

            var arrowIcon = new IconImage {
                Margin = new Thickness(15),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Icon = "fal-angle-right",
                IconSize = FindResource<double>("H2FontSize"),
                IconColor = FindResource<Color>("PrimaryTextColor")
            };
            textStack.Children.Add(arrowIcon);

            grid.Children.Add(textStack);

            var imageElement = new Image {
                StyleId = "ImageElement",
                Margin = new Thickness(0)
            };
            Grid.SetColumn(imageElement, 1);
            // Binding the height request to the image's own Width makes the picture square: a
            // 180-wide column yields a 180 height request, and AspectFill crops the source to fill
            // it.
            imageElement.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: imageElement));
            // Nested path: reads Small from the item's Image property; if Image is null the Source
            // stays unset and no picture shows.
            imageElement.SetBinding(Image.SourceProperty, "Image.Small");
            imageElement.Aspect = Aspect.AspectFill;
            grid.Children.Add(imageElement);

            return grid;
        }

        /// <summary>
        /// Looks in the page's own resources first, then falls back to the application resources. A
        /// key missing from both throws from the indexer, and a value of the wrong type throws on
        /// the cast. An OnPlatform value, as App.xaml's font sizes are, gives its value for this
        /// platform.
        /// </summary>
        private T FindResource<T>(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value)) {
                return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
            }
            // Reached whenever the page dictionary lacks the key; Application.Current must already
            // be set, or reading Resources here throws NullReferenceException.
            value = Application.Current.Resources[key];
            return value is OnPlatform<T> appOnPlatform ? appOnPlatform : (T)value;
        }

        /// <summary>
        /// Stateless builder for the mirrored service row: the same controls as
        /// CreateEvenServiceView with picture and text columns swapped.
        /// </summary>
        private sealed class UnevenServiceItemTemplate {
            /// <summary>
            /// Builds the row view for one service; bindings resolve against each item's binding
            /// context.
            /// </summary>
            internal object LoadDataTemplate() {
                var grid = new Grid {
                    RowSpacing = 0,
                    Margin = new Thickness(0),
                    ColumnSpacing = 0
                };
                // Two equal star columns; the picture takes the left half and the text stack the
                // right half.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var imageElement = new Image {
                    StyleId = "ImageElement",
                    Margin = new Thickness(0),
                    Aspect = Aspect.AspectFill
                };
                Grid.SetColumn(imageElement, 0);
                imageElement.SetBinding(Image.SourceProperty, "Image.Small");
                // Height follows the image's own width, so the picture stays square at whatever
                // width column 0 gets.
                imageElement.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: imageElement));
                grid.Children.Add(imageElement);

                var textStack = new StackLayout {
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Margin = new Thickness(0),
                    Spacing = 0
                };
                Grid.SetColumn(textStack, 1);

                var promotionLabel = new Label {
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Resource<double>("SmallFontSize"),
                    TextColor = Resource<Color>("OrangeColor"),
                    Margin = new Thickness(0, 0, 0, 15),
                    Text = "IN PROMOZIONE"
                };
                // Hidden unless IsInPromotion is true; when hidden the stack closes the gap above
                // the title.
                promotionLabel.SetBinding(VisualElement.IsVisibleProperty, "IsInPromotion");
                textStack.Children.Add(promotionLabel);

                var titleLabel = new Label {
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = Resource<double>("H4FontSize"),
                    TextColor = Resource<Color>("PrimaryTextColor"),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                titleLabel.SetBinding(Label.TextProperty, "Title");
                textStack.Children.Add(titleLabel);

                var subtitleLabel = new Label {
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = Resource<Color>("SecondaryColor"),
                    FontSize = Resource<double>("ExtraSmallSize"),
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");
                textStack.Children.Add(subtitleLabel);

                var arrowIcon = new IconImage {
                    Margin = new Thickness(15),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right",
                    IconSize = Resource<double>("H2FontSize"),
                    IconColor = Resource<Color>("PrimaryTextColor")
                };
                textStack.Children.Add(arrowIcon);

                grid.Children.Add(textStack);
                return grid;
            }

            /// <summary>
            /// Ignores the page dictionary, so a page key with the same name has no effect on these
            /// rows.
            /// </summary>
            private static T Resource<T>(string key) {
                // Throws KeyNotFoundException if the key is absent from the application resources,
                // and InvalidCastException if the stored value is not of type T (an OnPlatform<T>
                // gives its value for this platform).
                var value = Application.Current.Resources[key];
                return value is OnPlatform<T> onPlatform ? onPlatform : (T)value;
            }
        }

        // Template for a single service category
        protected DataTemplate CategoryTemplate => new DataTemplate(CreateEvenCategoryView);

        /// <summary>
        /// Category counterpart of CreateEvenServiceView: name, count and arrow on the left, square
        /// picture on the right, and no promotion label. Styling is cast straight from the
        /// application dictionary, so a missing key throws KeyNotFoundException, and a font size
        /// not stored as OnPlatform&lt;double&gt; or a color not stored as Color throws
        /// InvalidCastException.
        /// </summary>
        protected Grid CreateEvenCategoryView()
        {
            var grid = new Grid();

            grid.RowSpacing = 0;
            grid.Margin = new Xamarin.Forms.Thickness(0);
            grid.ColumnSpacing = 0;

            // Both columns are one star each, so text and picture each get half the row width.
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
                FontSize = (OnPlatform<double>)Xamarin.Forms.Application.Current.Resources["H4FontSize"],
                TextColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"],
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            // Category items bind Name and Count, not the Title and Subtitle used by service rows,
            // so the view model's category objects need those two properties.
            nameLabel.SetBinding(Label.TextProperty, "Name");
            titleStack.Children.Add(nameLabel);

            var countLabel = new Label
            {
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                TextColor = (Color)Xamarin.Forms.Application.Current.Resources["SecondaryColor"],
                FontSize = (OnPlatform<double>)Xamarin.Forms.Application.Current.Resources["ExtraSmallSize"],
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            // Bound with no converter or format, so a numeric Count is shown as its plain string,
            // e.g. 12 appears as 12.
            countLabel.SetBinding(Label.TextProperty, "Count");
            titleStack.Children.Add(countLabel);

            // chevron
            titleStack.Children.Add(new Plugin.Iconize.IconImage
            {
                Margin = new Xamarin.Forms.Thickness(15),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Icon = "fal-angle-right",
                IconSize = (OnPlatform<double>)Xamarin.Forms.Application.Current.Resources["H2FontSize"],
                IconColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryTextColor"]
            });

            // This Add overload takes column then row, placing the stack at column 0, row 0.
            grid.Children.Add(titleStack, 0, 0);

            var imageElement = new Image
            {
                StyleId = "ImageElement",
                Margin = new Xamarin.Forms.Thickness(0),
                Aspect = Xamarin.Forms.Aspect.AspectFill
            };
            // Self-binding to Width keeps the picture square as the column resizes.
            imageElement.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: imageElement));
            imageElement.SetBinding(Image.SourceProperty, "Image.Small");

            // Column 1, row 0: the picture fills the right half of the row.
            grid.Children.Add(imageElement, 1, 0);

            return grid;
        }

        /// <summary>
        /// Mirrored category row: picture in column 0, text in column 1. It gives the row grid its
        /// own NameScope and registers the image under ImageElement, so a FindByName lookup from
        /// this row finds its own image, and the same name in other rows does not clash.
        /// </summary>
        private object CreateUnevenCategoryView() {
            var root = new Grid();
            var nameScope = new NameScope();
            NameScope.SetNameScope(root, nameScope);
            var image = new Image();
            ((INameScope)nameScope).RegisterName("ImageElement", image);
            // A newly created Image has no StyleId yet, so this sets it to match the name
            // registered above.
            if (image.StyleId == null) {
                image.StyleId = "ImageElement";
            }
            root.SetValue(Grid.RowSpacingProperty, 0.0);
            root.SetValue(View.MarginProperty, new Thickness(0, 0, 0, 0));
            root.SetValue(Grid.ColumnSpacingProperty, 0.0);
            var column1 = new ColumnDefinition();
            // The "*" string converts to one star, the same as new GridLength(1,
            // GridUnitType.Star), so the two columns split evenly.
            column1.SetValue(ColumnDefinition.WidthProperty, new GridLengthTypeConverter().ConvertFromInvariantString("*"));
            root.ColumnDefinitions.Add(column1);
            var column2 = new ColumnDefinition();
            column2.SetValue(ColumnDefinition.WidthProperty, new GridLengthTypeConverter().ConvertFromInvariantString("*"));
            root.ColumnDefinitions.Add(column2);
            image.SetValue(View.MarginProperty, new Thickness(0, 0, 0, 0));
            image.SetValue(Grid.ColumnProperty, 0);
            image.SetBinding(Image.SourceProperty, new Binding("Image.Small"));
            // Same self-binding as the other rows: the Width of this image feeds its own
            // HeightRequest, keeping it square.
            image.SetBinding(Image.HeightRequestProperty, new Binding("Width", BindingMode.Default, null, null, null, image));
            image.SetValue(Image.AspectProperty, Aspect.AspectFill);
            root.Children.Add(image);
            var textStack = new StackLayout();
            textStack.SetValue(Grid.ColumnProperty, 1);
            textStack.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);
            textStack.SetValue(View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand);
            textStack.SetValue(View.MarginProperty, new Thickness(0, 0, 0, 0));
            textStack.SetValue(StackLayout.SpacingProperty, 0.0);
            var nameLabel = new Label();
            // The converter turns "Center" into TextAlignment.Center.
            nameLabel.SetValue(Label.HorizontalTextAlignmentProperty, new TextAlignmentConverter().ConvertFromInvariantString("Center"));
            nameLabel.FontSize = (OnPlatform<double>)Application.Current.Resources["H4FontSize"];
            nameLabel.TextColor = (Xamarin.Forms.Color)Application.Current.Resources["PrimaryTextColor"];
            nameLabel.SetValue(Label.LineBreakModeProperty, LineBreakMode.TailTruncation);
            nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
            textStack.Children.Add(nameLabel);
            var countLabel = new Label();
            countLabel.SetValue(Label.HorizontalTextAlignmentProperty, new TextAlignmentConverter().ConvertFromInvariantString("Center"));
            countLabel.TextColor = (Xamarin.Forms.Color)Application.Current.Resources["SecondaryColor"];
            countLabel.FontSize = (OnPlatform<double>)Application.Current.Resources["ExtraSmallSize"];
            countLabel.SetValue(Label.LineBreakModeProperty, LineBreakMode.TailTruncation);
            countLabel.SetBinding(Label.TextProperty, new Binding("Count"));
            textStack.Children.Add(countLabel);
            var arrowIcon = new IconImage();
            arrowIcon.SetValue(View.MarginProperty, new Thickness(15, 15, 15, 15));
            arrowIcon.SetValue(View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand);
            arrowIcon.SetValue(IconImage.IconProperty, "fal-angle-right");
            arrowIcon.IconSize = (OnPlatform<double>)Application.Current.Resources["H2FontSize"];
            arrowIcon.IconColor = (Xamarin.Forms.Color)Application.Current.Resources["PrimaryTextColor"];
            textStack.Children.Add(arrowIcon);
            root.Children.Add(textStack);
            return root;
        }

        private sealed partial class ClearCategoryTemplateLoader
        {
            /// <summary>
            /// Builds one category row for the clear theme: a fixed-size picture, name and count to
            /// its right, an arrow in an auto-sized column, and a thin divider across all three
            /// columns in the second row. Every style value goes through ProvideStaticResource, so
            /// lookup follows this row's parent chain and then the template's parentValues.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Star weights 35 and 65 share whatever the Auto arrow column leaves: a 400-wide
                // row with a 60-wide arrow column gives 340, split into 119 and 221.
                var imageColumn = new ColumnDefinition { Width = new GridLength(35, GridUnitType.Star) };
                var textColumn = new ColumnDefinition { Width = new GridLength(65, GridUnitType.Star) };
                // Auto sizes this column to the arrow icon plus its margin of 15 on each side.
                var arrowColumn = new ColumnDefinition { Width = GridLength.Auto };
                var contentRow = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };
                // Auto height lets the divider's HeightRequest of 1 set this row's height.
                var dividerRow = new RowDefinition { Height = GridLength.Auto };
                var grid = new Grid {
                    RowSpacing = 0,
                    Margin = new Thickness(0)
                };
                var nameScope = new NameScope();
                // The same scope is handed to every ProvideStaticResource call, which wraps it in
                // the value target provider.
                NameScope.SetNameScope(grid, nameScope);
                grid.ColumnDefinitions.Add(imageColumn);
                grid.ColumnDefinitions.Add(textColumn);
                grid.ColumnDefinitions.Add(arrowColumn);
                grid.RowDefinitions.Add(contentRow);
                grid.RowDefinitions.Add(dividerRow);

                // With an 80 request and 10 margin on each side the picture needs a 100-wide
                // column to show in full; AspectFill crops the source to the 80 by 80 box.
                var image = new Image {
                    Margin = new Thickness(10),
                    WidthRequest = 80,
                    HeightRequest = 80,
                    Aspect = Aspect.AspectFill, };
                Grid.SetRow(image, 0);
                Grid.SetColumn(image, 0);
                image.SetBinding(Image.SourceProperty, "Image.Small");
                grid.Children.Add(image);

                var textStack = new StackLayout {
                    Margin = new Thickness(7),
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.Fill,
                    Padding = new Thickness(0),
                    Spacing = 0, };
                Grid.SetRow(textStack, 0);
                Grid.SetColumn(textStack, 1);

                var nameLabel = new Label {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalTextAlignment = TextAlignment.Start, };
                // The array lists this label and its ancestors inside the row, nearest first;
                // ProvideStaticResource appends parentValues after them so the search runs from
                // the element outward to the page.
                nameLabel.FontSize = (double)ProvideStaticResource("H4FontSize", new object[] { nameLabel, textStack, grid }, Label.FontSizeProperty, nameScope, 264, 49);
                nameLabel.TextColor = (Color)ProvideStaticResource("PrimaryTextColor", new object[] { nameLabel, textStack, grid }, Label.TextColorProperty, nameScope, 265, 49);
                nameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                nameLabel.SetBinding(Label.TextProperty, "Name");
                textStack.Children.Add(nameLabel);

                // StartAndExpand lets the count label take the stack's spare height while its text
                // stays at the top.
                var countLabel = new Label {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    VerticalTextAlignment = TextAlignment.Start,
                    HorizontalTextAlignment = TextAlignment.Start, };
                countLabel.FontSize = (double)ProvideStaticResource("SmallFontSize", new object[] { countLabel, textStack, grid }, Label.FontSizeProperty, nameScope, 272, 49);
                countLabel.TextColor = (Color)ProvideStaticResource("SecondaryColor", new object[] { countLabel, textStack, grid }, Label.TextColorProperty, nameScope, 273, 49);
                countLabel.LineBreakMode = LineBreakMode.TailTruncation;
                countLabel.SetBinding(Label.TextProperty, "Count");
                textStack.Children.Add(countLabel);
                grid.Children.Add(textStack);

                var arrowIcon = new IconImage {
                    Margin = new Thickness(15),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right", };
                Grid.SetRow(arrowIcon, 0);
                Grid.SetColumn(arrowIcon, 2);
                // The arrow sits directly in the grid, not in the text stack, so its chain is only
                // the icon and the grid.
                arrowIcon.IconSize = (double)ProvideStaticResource("H2FontSize", new object[] { arrowIcon, grid }, IconImage.IconSizeProperty, nameScope, 285, 45);
                arrowIcon.IconColor = (Color)ProvideStaticResource("PrimaryTextColor", new object[] { arrowIcon, grid }, IconImage.IconColorProperty, nameScope, 286, 45);
                grid.Children.Add(arrowIcon);

                // A Label with no text, held to a height of 1, draws the divider purely through
                // its background color.
                var divider = new Label {
                    HeightRequest = 1, };
                Grid.SetRow(divider, 1);
                Grid.SetColumn(divider, 0);
                Grid.SetColumnSpan(divider, 3);
                divider.BackgroundColor = (Color)ProvideStaticResource("GrayColor", new object[] { divider, grid }, VisualElement.BackgroundColorProperty, nameScope, 292, 63);
                // At 0.6 opacity the gray line blends with the page background.
                divider.Opacity = 0.6;
                grid.Children.Add(divider);
                return grid;
            }

            /// <summary>
            /// Evaluates a StaticResource markup extension by hand. It joins the element chain and
            /// parentValues into one parents array, e.g. three elements plus seven parent values
            /// give ten entries with the label first and the page last, and exposes it through
            /// SimpleValueTargetProvider so the extension can search outward from the element.
            /// parentValues must be set before the first call, or reading its Length throws
            /// NullReferenceException.
            /// </summary>
            private object ProvideStaticResource(string key, object[] elements, BindableProperty property, INameScope nameScope, int lineNumber, int linePosition)
            {
                var parents = new object[elements.Length + parentValues.Length];
                Array.Copy(elements, 0, parents, 0, elements.Length);
                Array.Copy(parentValues, 0, parents, elements.Length, parentValues.Length);

                // One object serves both as the value target, which carries the parents and the
                // target property, and as the reference provider, which carries the row's name
                // scope.
                var valueTargetProvider = new SimpleValueTargetProvider(parents, property, nameScope);
                var serviceProvider = new XamlServiceProvider();
                serviceProvider.Add(typeof(IProvideValueTarget), valueTargetProvider);
                serviceProvider.Add(typeof(IReferenceProvider), valueTargetProvider);

                var namespaceResolver = new XmlNamespaceResolver();
                namespaceResolver.Add("", "http://xamarin.com/schemas/2014/forms");
                namespaceResolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                namespaceResolver.Add("controls", "clr-namespace:BelroVio.Controls;assembly=BelroVio");
                namespaceResolver.Add("layouts", "clr-namespace:AiForms.Layouts;assembly=AiForms.Layouts");
                namespaceResolver.Add("iconize", "clr-namespace:Plugin.Iconize;assembly=Plugin.Iconize");
                namespaceResolver.Add("templateSelectors", "clr-namespace:BelroVio.Controls.TemplateSelectors;assembly=BelroVio");
                // Type names given through the prefixes above resolve against the assembly that
                // contains this loader.
                serviceProvider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaceResolver, typeof(ClearCategoryTemplateLoader).GetTypeInfo().Assembly));
                serviceProvider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(lineNumber, linePosition)));

                // Unlike GetStaticResource, which returns null, a key found nowhere in the chain
                // makes the extension throw instead of returning a value.
                var extension = new StaticResourceExtension { Key = key };
                return ((IMarkupExtension)extension).ProvideValue(serviceProvider);
            }
        }

        /// <summary>
        /// Builds one service row: column 0 image, column 1 title, subtitle and badge, column 2
        /// arrow, and a full-width separator in row 1. Every binding path resolves against each
        /// item's BindingContext.
        /// </summary>
        private View CreateClearServiceView()
        {
            var grid = new Grid() { RowSpacing = 0.0, Margin = new Thickness(0.0) };
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(35, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(65, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            var image = new Image() { Margin = new Thickness(10.0, 10.0, 10.0, 10.0), WidthRequest = 80.0, HeightRequest = 80.0, Aspect = Aspect.AspectFill };
            Grid.SetRow(image, 0);
            Grid.SetColumn(image, 0);
            image.SetBinding(Image.SourceProperty, "Image.Small");
            grid.Children.Add(image);

            var textStack = new StackLayout() { Margin = new Thickness(7.0, 7.0, 7.0, 7.0), VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.Fill, Padding = new Thickness(0.0, 0.0, 0.0, 0.0), Spacing = 0.0 };
            Grid.SetRow(textStack, 0);
            Grid.SetColumn(textStack, 1);

            var titleLabel = new Label() { VerticalOptions = LayoutOptions.Start, HorizontalTextAlignment = TextAlignment.Start };
            // The cast unboxes the object GetStaticResource returns; a missing key yields null,
            // and unboxing null to double throws NullReferenceException.
            titleLabel.FontSize = (double)GetStaticResource("H4FontSize");
            titleLabel.TextColor = (Color)GetStaticResource("PrimaryTextColor");
            titleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            titleLabel.SetBinding(Label.TextProperty, "Title");
            textStack.Children.Add(titleLabel);

            var subtitleLabel = new Label() { VerticalOptions = LayoutOptions.StartAndExpand, VerticalTextAlignment = TextAlignment.Start, HorizontalTextAlignment = TextAlignment.Start };
            subtitleLabel.FontSize = (double)GetStaticResource("SmallFontSize");
            subtitleLabel.TextColor = (Color)GetStaticResource("SecondaryColor");
            subtitleLabel.LineBreakMode = LineBreakMode.TailTruncation;
            subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");
            textStack.Children.Add(subtitleLabel);

            // Placed last in the stack with End alignment, so the promotion text sits below the
            // subtitle, 5 above the row's bottom edge.
            var promotionLabel = new Label() { VerticalOptions = LayoutOptions.End, HorizontalTextAlignment = TextAlignment.Start };
            promotionLabel.SetBinding(VisualElement.IsVisibleProperty, "IsInPromotion");
            promotionLabel.FontSize = (double)GetStaticResource("SmallFontSize");
            promotionLabel.TextColor = (Color)GetStaticResource("OrangeColor");
            promotionLabel.Margin = new Thickness(0.0, 0.0, 0.0, 5.0);
            promotionLabel.Text = "IN PROMOZIONE";
            textStack.Children.Add(promotionLabel);
            grid.Children.Add(textStack);

            var arrowIcon = new IconImage();
            Grid.SetRow(arrowIcon, 0);
            Grid.SetColumn(arrowIcon, 2);
            arrowIcon.Margin = new Thickness(15.0, 15.0, 15.0, 15.0);
            arrowIcon.VerticalOptions = LayoutOptions.CenterAndExpand;
            arrowIcon.HorizontalOptions = LayoutOptions.CenterAndExpand;
            arrowIcon.Icon = "fal-angle-right";
            arrowIcon.IconSize = (double)GetStaticResource("H2FontSize");
            arrowIcon.IconColor = (Color)GetStaticResource("PrimaryTextColor");
            grid.Children.Add(arrowIcon);

            // Here the separator is a BoxView, where the category row uses an empty Label; both
            // are 1 high, span all three columns and use GrayColor at 0.6 opacity.
            var separator = new BoxView() { HeightRequest = 1.0 };
            Grid.SetRow(separator, 1);
            Grid.SetColumn(separator, 0);
            Grid.SetColumnSpan(separator, 3);
            separator.BackgroundColor = (Color)GetStaticResource("GrayColor");
            separator.Opacity = 0.6;
            grid.Children.Add(separator);
            return grid;
        }

        /// <summary>
        /// Looks in the page's own resources first, so a page key overrides an application key of
        /// the same name; returns null when neither has it. An OnPlatform font size, as App.xaml
        /// has them, gives this platform's double.
        /// </summary>
        private object GetStaticResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value is OnPlatform<double> size ? (double)size : value;
            // Each part is checked for null so the method returns null rather than throwing when
            // no application or application dictionary exists.
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value is OnPlatform<double> appSize ? (double)appSize : value;
            return null;
        }

        /// <summary>
        /// Builds one wide category tile by layering three children in the grid's single cell: a
        /// 230-high cropped picture, a translucent dark overlay, and a centred stack of name, count
        /// and arrow. Later children draw on top of earlier ones, so this order puts the text above
        /// the overlay and the overlay above the picture.
        /// </summary>
        View LoadWideCategoryTemplate()
        {

            Grid grid = new Grid
            {
                RowSpacing = 0,
                Margin = 0,
            };

            // The basis matters only when the tile's parent is a FlexLayout; "100%" converts to a
            // relative basis of 1, the same value LoadWideServiceTemplate sets with new
            // FlexBasis(1f, true).
            grid.SetValue(FlexLayout.BasisProperty, new FlexBasis.FlexBasisTypeConverter().ConvertFromInvariantString("100%"));

            // The fixed 230 height decides the tile height, because the overlay and text stack
            // only fill the cell around it.
            var image = new Image()
            {
                HeightRequest = 230,
                Aspect = Aspect.AspectFill,
            };
            image.SetBinding(Image.SourceProperty, "Image.Small");

            grid.Children.Add(image);

            // With no size of its own the overlay fills the cell and so matches the picture; at
            // 0.65 opacity the blended pixel is 65 percent dark gray and 35 percent picture.
            grid.Children.Add(new Grid()
            {
                RowSpacing = 0,
                Margin = 0,
                BackgroundColor = (Color)Application.Current.Resources["DarkGrayColor"],
                Opacity = 0.65,
            });

            // The cast to OnPlatform<double> relies on the implicit conversion to double; a font
            // size stored as a plain double would throw InvalidCastException here.
            var nameLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = (OnPlatform<double>)Application.Current.Resources["H4FontSize"],
                TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            nameLabel.SetBinding(Label.TextProperty, "Name");

            var countLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = (Color)Application.Current.Resources["SecondaryColor"],
                FontSize = (OnPlatform<double>)Application.Current.Resources["SmallFontSize"],
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            countLabel.SetBinding(Label.TextProperty, "Count");

            // Center and CenterAndExpand keep the text block in the middle of the tile over the
            // overlay instead of stretching it to the full width.
            grid.Children.Add(new StackLayout

            {
                Children =
                {
                    nameLabel,

                    countLabel,

                    new Plugin.Iconize.IconImage
                    {
                        Margin = new Thickness(15, 15, 15, 15),
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        Icon = "fal-angle-right",
                        IconSize = (OnPlatform<double>)Application.Current.Resources["H2FontSize"],
                        IconColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                    }
                },

                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0
            }) ;

            return grid;

        }

        /// <summary>
        /// Builds one wide service tile, the service twin of LoadWideCategoryTemplate: the picture,
        /// a dimming overlay, then title, subtitle, arrow and the promotion badge on top.
        /// </summary>
        private View LoadWideServiceTemplate()
        {
            // Same single-cell layering as the wide category tile, with the service's title,
            // subtitle and promotion badge instead of name and count.
            var grid = new Grid
            {
                RowSpacing = 0,
                Margin = 0,
            };
            // A relative basis of 1 means 100 percent, so in a FlexLayout each tile takes a whole
            // line.
            FlexLayout.SetBasis(grid, new FlexBasis(1f, true));

            var image = new Image
            {
                HeightRequest = 230,
                Aspect = Aspect.AspectFill,
            };
            image.SetBinding(Image.SourceProperty, "Image.Small");
            grid.Children.Add(image);

            // The overlay darkens the picture at 0.65 opacity so the text on top stays readable.
            grid.Children.Add(new Grid
            {
                RowSpacing = 0,
                Margin = 0,
                BackgroundColor = FindResource<Color>("DarkGrayColor"),
                Opacity = 0.65,
            });

            var titleLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = FindResource<double>("H4FontSize"),
                TextColor = FindResource<Color>("PrimaryTextColor"),
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            titleLabel.SetBinding(Label.TextProperty, "Title");

            var subtitleLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = FindResource<Color>("SecondaryColor"),
                FontSize = FindResource<double>("SmallFontSize"),
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            subtitleLabel.SetBinding(Label.TextProperty, "Subtitle");

            // Thickness(10, 5) means 10 left and right and 5 top and bottom, so the orange
            // background extends a little beyond the badge text.
            var promotionBadge = new StackLayout
            {
                BackgroundColor = FindResource<Color>("OrangeColor"),
                Margin = new Thickness(0, 15, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 5),
                Children =
                {
                    new Label
                    {
                        // Resolved while each tile is built, like every FindResource call in this
                        // method, so a key missing from both dictionaries fails per tile.
                        FontSize = FindResource<double>("SmallFontSize"),
                        TextColor = FindResource<Color>("WhiteColor"),
                        HorizontalTextAlignment = TextAlignment.Center,
                        VerticalOptions = LayoutOptions.Center,
                        Text = "IN PROMOZIONE",
                    }
                }
            };
            // The visibility binding is on the whole badge, so the orange background hides
            // together with its text when IsInPromotion is false.
            promotionBadge.SetBinding(VisualElement.IsVisibleProperty, "IsInPromotion");

            // Stack order is title, subtitle, arrow, then badge, so the badge appears below the
            // arrow.
            grid.Children.Add(new StackLayout
            {
                Children =
                {
                    titleLabel,
                    subtitleLabel,
                    new IconImage
                    {
                        Margin = new Thickness(15),
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        Icon = "fal-angle-right",
                        IconSize = FindResource<double>("H2FontSize"),
                        IconColor = FindResource<Color>("PrimaryTextColor"),
                    },
                    promotionBadge
                },
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0
            });

            return grid;
        }
    }
}
