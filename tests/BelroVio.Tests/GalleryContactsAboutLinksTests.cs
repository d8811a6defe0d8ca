using System.Linq;
using AiForms.Layouts;
using BelroVio.Controls;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Navigation;
using BelroVio.Views;
using BelroVio.Views.Modules.Abouts;
using BelroVio.Views.Modules.Contacts;
using BelroVio.Views.Modules.ExternalLinks;
using Host;
using Stormlion.PhotoBrowser;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace BelroVio.Tests
{
    /// <summary>
    /// Gallery, Contacts, About and External links, each opened from its menu module.
    /// </summary>
    public class GalleryContactsAboutLinksTests
    {
        private static MenuViewModel Menu => ((MainViewModel)Application.Current.MainPage.BindingContext).MenuViewModel;

        private static void Open(string module)
        {
            if (AppHarness.Page.BindingContext is LoginViewModel login)
                AppHarness.Run(login.CloseModal);
            AppHarness.Run(Menu.MenuItemSelectedCommand, Menu.MenuItems.First(m => m.Title == module));
        }

        /// <summary>
        /// Taps the item at index of the first visible repeatable list on the page.
        /// </summary>
        private static void TapItem(int index)
        {
            AppHarness.Do(() =>
            {
                var list = Screen.Visible(Screen.CurrentPage).OfType<RepeatableWrapLayout>().First();
                var item = (View)list.Children[index];
                item.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(item);
            });
        }

        [Fact]
        public void GalleryOpensThePhotoBrowserAtTheTappedImage()
        {
            using (new AppHarness())
            {
                Open("Galleria");

                TapItem(2);
                Assert.Equal(2, PhotoBrowser.LastShown.Index);
                Assert.Equal("La piscina", PhotoBrowser.LastShown.Photo.Title);
                Assert.Equal(4, PhotoBrowser.LastShown.Count);
            }
        }

        [Fact]
        public void ContactsShowPinsHoursAndOpenDialerMailBrowserAndMap()
        {
            using (var h = new AppHarness())
            {
                Open("Contatti");
                Assert.IsType<ContactsPage>(AppHarness.Page);
                var map = UiThread.Invoke(() => System.Threading.Tasks.Task.FromResult(Screen.Visible(Screen.CurrentPage).OfType<CustomMap>().First()));
                Assert.Equal(new[] { "Sede di Milano", "Punto ritiro Porta Romana", "Corner Città Studi" }, map.Pins.Select(pin => pin.Label));
                Assert.Equal(45.4642, map.LastCameraUpdate.Position.Latitude);
                Assert.Contains("Chiuso", AppHarness.Texts);

                AppHarness.Tap("+39 02 1234567");
                AppHarness.Tap("info@belrovio.example");
                AppHarness.Tap("www.belrovio.example");

                // The board theme shows the address in place of the map.
                lock (h.Backend.State.Sync)
                    h.Backend.State.Store("1").Module(5)["theme"] = 1;
                Open("Home");
                Open("Contatti");
                AppHarness.Tap("Via Roma 1, Milano, 20121 (MI), Italia");
                Assert.Equal(new[]
                {
                    "[PhoneDialer] +39 02 1234567",
                    "[Email] to=info@belrovio.example subject=\"Richieste informazioni\"",
                    "[Browser] http://127.0.0.1/sito",
                    "[Map] 45.4642,9.19 name=\"Sede di Milano\""
                }, DeviceLog.Entries);
            }
        }

        [Fact]
        public void AboutShowsTitleAndContent()
        {
            using (new AppHarness())
            {
                Open("Chi siamo");
                Assert.IsType<AboutPage>(AppHarness.Page);
                Assert.Equal(new[] { "Chi siamo", "BelroVio nasce nel 2010 dalla passione per il benessere. Oggi accogliamo i nostri clienti a Milano e a Torino." }, AppHarness.Texts);
            }
        }

        [Fact]
        public void ExternalLinksListOpenAtOnceOrRestartNavigation()
        {
            using (var h = new AppHarness())
            {
                Open("Link utili");
                Assert.IsType<ExternalLinksPage>(AppHarness.Page);
                TapItem(1);
                Assert.StartsWith("[Browser] ", DeviceLog.Entries.Single());

                lock (h.Backend.State.Sync)
                    h.Backend.State.Store("1").ExternalLinks.Clear();
                Open("Home");
                Open("Link utili");
                Assert.IsType<DashboardPage>(AppHarness.Page);
                var home = AppHarness.Page;
                Assert.Single(UiThread.Invoke(() => System.Threading.Tasks.Task.FromResult(home.Navigation.NavigationStack.ToList())));

                var menu = Menu;
                AppHarness.Do(() => menu.PickerSelectedStoreIndex = 1);
                DeviceLog.Clear();
                Open(Menu.MenuItems.First(m => m.Type == Sdk.Models.Enums.ModuleType.ExternalLinks).Title);
                Assert.IsType<DashboardPage>(AppHarness.Page);
                Assert.StartsWith("[Browser] ", DeviceLog.Entries.Single());
            }
        }
    }
}
