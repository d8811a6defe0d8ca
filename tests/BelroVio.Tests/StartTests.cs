/*
 * Tests that launch the app through AppHarness and check which page, menu items and home texts
 * appear. Constructing the harness with false defers startup until Launch, so environment
 * variables can choose the network state or backend address first. Each harness is disposed by its
 * using block at the end of its test. Texts are read from screens on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Backend;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Navigation;
using BelroVio.Views;
using BelroVio.Views.Navigation;
using Host;
using Xamarin.Forms;
using Xunit;

namespace BelroVio.Tests
{
    public class StartTests
    {
        private static List<string> HomeTexts
        {
            get
            {
                // The home page is read before the UI-thread call, and Screen.Texts then runs
                // inside it.
                var home = AppHarness.Home;
                return UiThread.Invoke(() => Task.FromResult(Screen.Texts(home)));
            }
        }

        [Fact]
        public void FirstStartShowsMenuDashboardAndLoginOverThem()
        {
            using (new AppHarness())
            {
                Assert.Equal(new[] { "Home", "Promozioni", "Servizi", "Offerte" }, AppHarness.Menu.MenuItems.Take(4).Select(item => item.Title));
                // The 14 items are Home plus the 13 module entries opened in the menu test below.
                Assert.Equal(14, AppHarness.Menu.MenuItems.Count);
                // The login page is on top while the home page behind it already shows the
                // dashboard tiles.
                Assert.IsType<LoginPage>(AppHarness.Page);
                Assert.Equal(new[] { "Promozioni", "Servizi", "Offerte", "Eventi", "Notizie", "Galleria", "Prenotazioni", "Prenotazione rapida", "Carte fedeltà" }, HomeTexts);
            }
        }

        [Fact]
        public void NoNetworkShowsTheConnectionErrorPage()
        {
            using (var h = new AppHarness(false))
            {
                Environment.SetEnvironmentVariable("BELROVIO_NETWORK", "none");
                h.Launch();
                // Environment variables are process-wide, so the variable is cleared right after
                // Launch so later launches do not see it.
                Environment.SetEnvironmentVariable("BELROVIO_NETWORK", null);
                Assert.IsType<ConnectionErrorPage>(AppHarness.Page);
            }
        }

        [Fact]
        public void UnreachableBackendShowsSetupErrorAndRetryReachesHome()
        {
            // Binding to port 0 lets the OS choose a free port. Stopping the listener leaves
            // nothing on that port, so the backend cannot be reached until BackendServer starts
            // there.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            using (var h = new AppHarness(false))
            {
                Environment.SetEnvironmentVariable("BELROVIO_URL", "127.0.0.1:" + port);
                h.Launch();
                Assert.IsType<InitAppErrorPage>(AppHarness.Page);
                var error = AppHarness.ViewModel<InitAppErrorViewModel>();
                Assert.False(string.IsNullOrEmpty(error.Message));
                Assert.Contains(error.Message, AppHarness.Texts);

                using (BackendServer.Start("http://127.0.0.1:" + port))
                {
                    // With a server now listening on the same port, Retry repeats startup and
                    // reaches the dashboard with the full 14-item menu.
                    AppHarness.Run(error.Retry);
                    Assert.IsType<DashboardPage>(AppHarness.Home);
                    Assert.Equal(14, AppHarness.Menu.MenuItems.Count);
                }
            }
        }

        [Fact]
        public void MenuOpensEachModuleTileOpensItsModuleAndStoreSwitchRebuildsHome()
        {
            using (new AppHarness())
            {
                AppHarness.CloseLogin();
                var pages = new[] { "Promotions", "ServiceCategories", "Offers", "Events", "Posts", "Gallery", "Bookings",
                    "ExpressBookingForm", "Cards", "Notifications", "Contacts", "About", "ExternalLinks" };
                // Skip(1) leaves out Home, and Zip pairs each of the 13 remaining items with its
                // expected page name. After each item, selecting item 0 must bring back the
                // dashboard.
                foreach (var (item, page) in AppHarness.Menu.MenuItems.Skip(1).Zip(pages, (item, page) => (item, page)))
                {
                    AppHarness.Run(AppHarness.Menu.MenuItemSelectedCommand, item);
                    Assert.Equal(page + "Page", AppHarness.Page.GetType().Name);
                    AppHarness.Run(AppHarness.Menu.MenuItemSelectedCommand, AppHarness.Menu.MenuItems[0]);
                    Assert.IsType<DashboardPage>(AppHarness.Page);
                }

                AppHarness.Tap("Galleria");
                Assert.Equal("GalleryPage", AppHarness.Page.GetType().Name);

                var menu = AppHarness.Menu;
                // Picking store index 1, whose Id is "2", rebuilds the menu down to 6 items and
                // turns the dashboard into a widget view with two sections.
                AppHarness.Do(() => menu.PickerSelectedStoreIndex = 1);
                Assert.Equal(new[] { "Home", "Notizie", "Promozioni", "Contatti", "Sito web", "Notifiche" }, AppHarness.Menu.MenuItems.Select(item => item.Title));
                Assert.Equal("2", Variables.SelectedStore.Id);
                Assert.True(((DashboardViewModel)AppHarness.Home.BindingContext).IsWidget);
                Assert.Equal(new[] { "Le ultime notizie", "Dove siamo" }, HomeTexts);
            }
        }
    }
}
