/*
 * Shows one dashboard tile for an AppModule and opens that module's page when the tile is tapped.
 * Assigning Item fires ItemPropertyChanged, which copies the module's title, colours and icon onto
 * the XAML child controls. It then styles the tile from the store-wide dashboard type held in
 * Variables.SelectedStore rather than from the item itself. OnTapped later reads the same Item to
 * choose and open the target page.
 */
using System;
using FFImageLoading.Forms;
using BelroVio.Helpers;
using BelroVio.Sdk.Glide;
using BelroVio.Sdk.Models.App;
using BelroVio.Sdk.Models.Enums;
using BelroVio.Services.Navigation;
using BelroVio.ViewModels.Base;
using BelroVio.Views.Navigation;
using Plugin.Iconize;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BelroVio.Components.Dashboard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardItem : ContentView
    {
        private MainPage RootPage => Xamarin.Forms.Application.Current.MainPage as MainPage;

        /// <summary>
        /// Two-way bindable property whose change callback is the only code that updates the tile's
        /// visuals; the Item setter just forwards to SetValue.
        /// </summary>
        public static readonly BindableProperty ItemProperty =
           BindableProperty.Create(nameof(Item),
           typeof(AppModule), typeof(DashboardItem), null, BindingMode.TwoWay,
           defaultValueCreator: null, propertyChanged: ItemPropertyChanged);

        public AppModule Item
        {
            get { return (AppModule)GetValue(ItemProperty); }
            set
            {
                SetValue(ItemProperty, value);
            }
        }

        private static void ItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var item = (AppModule)newValue;

            var thisitem = (DashboardItem)bindable;

            thisitem.Title.Text = item.Title;
            thisitem.Title.TextColor = Color.FromHex(item.TextColor);

            // If reading Key on the lookup result throws NullReferenceException, the catch shows
            // the iconset's rocket icon instead, so an unknown key still yields an icon.
            try
            {
                var icon = Iconize.FindIconForKey(item.Icon);
                thisitem.IconImage.Icon = icon.Key;
            }
            catch (NullReferenceException)
            {
                var icon = Iconize.FindIconForKey($"{Variables.Application.Styles.IconsetPrefix}-rocket");
                thisitem.IconImage.Icon = icon.Key;
            }


            thisitem.IconImage.IconColor = Color.FromHex(item.TextColor);

            // The branch depends on the selected store's settings, so every tile on the dashboard
            // gets the same layout. Any other enum value leaves the layers as the XAML declares
            // them.
            switch (Variables.SelectedStore.DashboardSettings.DashboardType)
            {
                case DashboardType.Clear:
                    thisitem.Background.IsVisible = false;
                    thisitem.IconContainter.BackgroundColor = Color.FromHex(item.BackgroundColor);
                    thisitem.BackgroundColorGrid.IsVisible = false;
                    break;
                case DashboardType.Board:
                    thisitem.Background.IsVisible = false;
                    thisitem.IconContainter.BackgroundColor = Color.Transparent;
                    thisitem.BackgroundColorGrid.BackgroundColor = Color.FromHex(item.BackgroundColor);
                    thisitem.BackgroundColorGrid.Opacity = 1;
                    break;
                // The image URL is item.BackgroundImage with the Presets.Dashboard parameters
                // appended. Any exception while building it, such as a malformed URI, hides the
                // image. The colour grid at 0.75 opacity then tints over whatever image is shown.
                case DashboardType.Wide:
                    try
                    {
                        thisitem.Background.IsVisible = true;
                        thisitem.Background.Source = new UriImageSource
                        {
                            CachingEnabled = false,
                            Uri = new Uri(item.BackgroundImage + Presets.Dashboard.GetParameters())
                        };
                    }
                    catch (Exception)
                    {
                        thisitem.Background.IsVisible = false;
                    }

                    thisitem.IconContainter.BackgroundColor = Color.Transparent;
                    thisitem.BackgroundColorGrid.BackgroundColor = Color.FromHex(item.BackgroundColor);
                    thisitem.BackgroundColorGrid.Opacity = 0.75;
                    break;
            }
        }

        public DashboardItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Async void event handler: PageHelper maps Item.Type to a page, and a null result means
        /// the tile does nothing. Otherwise the item itself is passed along to the navigation call.
        /// </summary>
        private async void OnTapped(object sender, EventArgs e)
        {
            var navigationService = Locator.Instance.Resolve<INavigationService>();

            var page = PageHelper.GetPage(Item.Type);

            if (page != null)
            {
                await navigationService.NavigateToAsync(page, Item, true);
            }
        }
    }
}
