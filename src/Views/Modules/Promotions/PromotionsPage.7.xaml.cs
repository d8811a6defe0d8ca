using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelroVio.Configuration;
using BelroVio.Controls;
using BelroVio.Models;
using BelroVio.Resources;
using BelroVio.Services;
using BelroVio.Utils;
using BelroVio.ViewModels;
using BelroVio.Views.Modules.Promotions.Details;
using Plugin.Iconize;
using Serilog;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Views.Modules.Promotions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PromotionsPage : ContentPage
	{
        private static readonly ILogger Log = Serilog.Log.ForContext(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        PromotionsListViewModel viewModel;
        ParallaxView parallax;

        public PromotionsPage()
		{
            InitializeComponent();
            viewModel = new PromotionsListViewModel(Category.Promotion);
            BindingContext = viewModel;
            listView.ItemTapped += ListView_ItemTapped;
            listView.Refreshing += ListView_Refreshing;
            parallax = new ParallaxView(parallaxListView);
            parallax.ItemTapped = HandleItemTapped;

            CategoriesView.OnSelectionChanged = HandleCategoryChange;
            parallaxListView.Refreshing += ParallaxListView_Refreshing;
            parallaxListView.HasUnevenRows = true;

            CategoriesView.LoadCategories();
        }

        /// <summary>
        /// async void: an exception from LoadAsync is not observed by any caller and surfaces on
        /// the UI synchronization context.
        /// </summary>
        protected async override void OnAppearing()
        {
            GoOnTop();
            AnalyticsService.TrackCurrentPage(GetType().Name);
            base.OnAppearing();

            Log.Information("Loading PromotionPage");
            // Loads on every appearance while a connection is reported, and also when no list
            // exists yet, so a first visit offline still attempts one load.
            if (viewModel.List == null || ConnectionService.IsConnected)
            {
                // Both lists show the spinner because either may be the one on screen; both are
                // cleared only after the load and header update finish.
                listView.IsRefreshing = true;
                parallaxListView.IsRefreshing = true;
                await viewModel.LoadAsync();
                CreateHeaderView();
                listView.IsRefreshing = false;
                parallaxListView.IsRefreshing = false;
            }
        }

        void CreateHeaderView()
        {
            if (CategoriesView.SelectedCategory != null)
            {
                // SingleOrDefault throws if two categories share the same Id; zero matches leaves
                // the title unchanged.
                var category = CategoryService.Current.Items.SingleOrDefault(m => m.Id == CategoriesView.SelectedCategory.Id);
                if (category != null)
                {
                    // Assumes this page is hosted inside another ContentPage; any other parent
                    // type throws InvalidCastException.
                    var page = (ContentPage)Parent;
                    page.Title = category.Title;
                }

                // With no selected category the header is unbound, so its bindings fall back to
                // their defaults.
                header.BindingContext = CategoriesView.SelectedCategory;
            }
            else
            {
                header.BindingContext = null;
            }
        }

        private async void ListView_Refreshing(object sender, EventArgs e)
        {
            await viewModel.LoadAsync();
            CreateHeaderView();
            listView.IsRefreshing = false;
        }

        async void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (e.Item == null)
                return;

            // Category entries switch the filter instead of opening a detail page, and the row
            // keeps its selection.
            if (e.Item is News o && o.ContentType == ContentTypeType.Category)
            {
                CategoriesView.CategorySelect(o.FKId);
                return;
            }

            await HandleItemTapped(e.Item);
            // Manually deselect item
            listView.SelectedItem = null;
        }

        async Task HandleItemTapped(object item)
        {
            // Every item other than a category entry is cast to Promotion; any other type throws
            // InvalidCastException here.
            var detail = PromotionDetailViewModel.Create((Promotion)item);
            // A null detail model means the promotion cannot be shown, so the user gets an error
            // instead of an empty page.
            if (detail == null)
            {
                Utils.Notify.Error(Strings.ErrorInvalidContent);
            }
            else
            {
                await Navigation.PushAsync(new PromotionDetailPage(detail));
            }
        }

        #region Category

        async void HandleCategoryChange(Category category)
        {
            // The category's Id alone selects the list; the spinners are cleared afterwards in
            // case a refresh was in progress.
            await viewModel.LoadNewsAsync(category.Id);
            listView.IsRefreshing = false;
            parallaxListView.IsRefreshing = false;
            CreateHeaderView();
        }

        #endregion

        private async void ParallaxListView_Refreshing(object sender, System.EventArgs e)
        {
            // Unlike the plain list's refresh, this one leaves the header untouched.
            await viewModel.LoadAsync();
            parallaxListView.IsRefreshing = false;
        }

        #region Template

        /// <summary>
        /// Page resources take precedence over application resources. A missing key gives
        /// default(T), such as a font size of 0 or a transparent Color. A found value of another
        /// type throws InvalidCastException.
        /// </summary>
        T GetResource<T>(string key)
        {
            if (Resources.TryGetValue(key, out var value) || Application.Current.Resources.TryGetValue(key, out value))
                return (T)value;
            return default(T);
        }

        DataTemplate CreatePromotionItemTemplate()
        {
            // Each call builds a new card tree: a Grid whose three children share one cell and
            // stack in insertion order, so picture, overlay and content must be added in that
            // sequence.
            return new DataTemplate(() =>
            {
                var root = new Grid
                {
                    RowSpacing = 0,
                    Margin = new Thickness(0)
                };
                // Relative basis of 1 gives each card the full line width inside a FlexLayout.
                FlexLayout.SetBasis(root, new FlexBasis(1f, true));

                var image = new Image
                {
                    HeightRequest = 230,
                    Aspect = Aspect.AspectFill
                };
                image.SetBinding(Image.SourceProperty, new Binding("Image.Small"));
                root.Children.Add(image);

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
                // The discount line is hidden unless HaveDiscount is true; the bound value 20, for
                // example, reads "Sconto -20%".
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
                // A From of 5 March 2024, for example, reads "Dal 05-03-2024"; the format ignores
                // culture.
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

                var pricesLayout = new StackLayout
                {
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Vertical
                };
                // Both prices hide together when ShowPrice is false.
                pricesLayout.SetBinding(IsVisibleProperty, new Binding("ShowPrice"));

                var oldPriceLabel = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextDecorations = TextDecorations.Strikethrough,
                    FontSize = GetResource<double>("SmallFontSize"),
                    TextColor = GetResource<Color>("DetailColor")
                };
                // If the FormatEuro resource is missing, the format is null and the price is shown
                // unformatted.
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

                // CenterAndExpand claims the remaining vertical space in the content stack.
                var arrowIcon = new IconImage
                {
                    Margin = new Thickness(15),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Icon = "fal-angle-right",
                    IconSize = GetResource<double>("H2FontSize"),
                    IconColor = GetResource<Color>("PrimaryTextColor")
                };
                content.Children.Add(arrowIcon);

                root.Children.Add(content);
                return root;
            });
        }

        #endregion
    }
}
