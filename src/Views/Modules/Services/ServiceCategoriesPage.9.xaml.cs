using FFImageLoading.Forms;
using BelroVio.Infrastructure;
using BelroVio.Services;
using BelroVio.Services.AuthService;
using BelroVio.Services.UserService;
using BelroVio.ViewModels;
using BelroVio.ViewModels.ModulesViewModels;
using System.Timers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Services
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ServiceCategoriesPage : ContentPage
	{
        /// <summary>
        /// Every resource key used in the template must exist in Application.Current.Resources. A
        /// missing key throws when a tile is built.
        /// </summary>
        public ServiceCategoriesPage (ServiceCategoriesVM vm)
		{
			InitializeComponent ();

            BindingContext = vm;

            // Each item builds its own view tree from code. The template calls LoadDataTemplate
            // once for each item it creates.
            CollectionCategories.ItemTemplate = new DataTemplate(() => LoadDataTemplate());
        }

        View LoadDataTemplate()
        {

            Grid grid = new Grid
            {
                RowSpacing = 0,
                Margin = 0,
            };

            // The tile takes the full width of the parent FlexLayout. The flex basis is parsed
            // from the string "100%" because FlexBasis is given as a relative value here, not as a
            // pixel size.
            grid.SetValue(FlexLayout.BasisProperty, new FlexBasis.FlexBasisTypeConverter().ConvertFromInvariantString("100%"));

            var image = new Image()
            {
                HeightRequest = 230,
                Aspect = Aspect.AspectFill,
            };
            // Binds to the Small property of the item's Image, which is a nested path.
            image.SetBinding(Image.SourceProperty, "Image.Small");

            grid.Children.Add(image);

            // This child is added after the image and shares its grid cell, so it is drawn over
            // the picture. The 0.65 opacity dims the photo so the text on top stays readable.
            grid.Children.Add(new Grid()
            {
                RowSpacing = 0,
                Margin = 0,
                BackgroundColor = (Color)Application.Current.Resources["DarkGrayColor"],
                Opacity = 0.65,
            });

            var nameLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = (double)Application.Current.Resources["H4FontSize"],
                TextColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            nameLabel.SetBinding(Label.TextProperty, "Name");

            var countLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = (Color)Application.Current.Resources["SecondaryColor"],
                FontSize = (double)Application.Current.Resources["SmallFontSize"],
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            countLabel.SetBinding(Label.TextProperty, "Count");

            // This is added last, so the name, count and arrow are drawn above both the image and
            // the overlay.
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
                        IconSize = (double)Application.Current.Resources["H2FontSize"],
                        IconColor = (Color)Application.Current.Resources["PrimaryTextColor"],
                    }
                },

                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0
            }) ;

            return grid;

        }
    }
}
