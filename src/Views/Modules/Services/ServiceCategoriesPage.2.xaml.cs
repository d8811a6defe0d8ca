using Autofac;
using Plugin.Iconize;
using BelroVio.Utils.Extensions;
using BelroVio.ViewModels.Modules.Services;
using BelroVio.Views.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Services {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ServiceCategoriesPage : ContentPage {
        public ServiceCategoriesPage() {
            InitializeComponent();
        }

        /// <summary>
        /// Builds one category row. All bindings resolve against the row's BindingContext.
        /// </summary>
        private View CreateCategoryItemView() {
            var grid = new Grid {
                RowSpacing = 0,
                Margin = new Thickness(0),
                ColumnSpacing = 0
            };
            // Two equal star columns split the row in half, with the text on the left and the
            // picture on the right.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var textStack = new StackLayout {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0),
                Spacing = 0
            };
            Grid.SetColumn(textStack, 0);

            var promotionLabel = new Label();
            // The notice is shown only while the bound IsInPromotion is true. When it is hidden,
            // the stack collapses and the title moves up.
            promotionLabel.SetBinding(VisualElement.IsVisibleProperty, "IsInPromotion");
            promotionLabel.HorizontalTextAlignment = TextAlignment.Center;
            promotionLabel.FontSize = FindResource<double>("SmallFontSize");
            promotionLabel.TextColor = FindResource<Color>("OrangeColor");
            promotionLabel.Margin = new Thickness(0, 0, 0, 15);
            promotionLabel.Text = "IN PROMOZIONE";
            textStack.Children.Add(promotionLabel);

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
            // Binding the height to the image's own Width keeps the picture square. Width is -1
            // until the first layout pass, so the height settles only after that pass.
            imageElement.SetBinding(VisualElement.HeightRequestProperty, new Binding("Width", source: imageElement));
            // Binds to the Small member of the item's Image, so a null Image leaves the picture
            // empty.
            imageElement.SetBinding(Image.SourceProperty, "Image.Small");
            imageElement.Aspect = Aspect.AspectFill;
            grid.Children.Add(imageElement);

            return grid;
        }

        /// <summary>
        /// Looks in the page's own resources first, then falls back to the application resources. A
        /// key missing from both throws from the indexer, and a value of the wrong type throws on
        /// the cast.
        /// </summary>
        private T FindResource<T>(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value)) {
                return (T)value;
            }
            return (T)Application.Current.Resources[key];
        }
    }
}
