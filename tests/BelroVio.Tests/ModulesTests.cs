/*
 * Drives these menu modules as a signed-out customer. Controls are read from the visible tree on
 * the UI thread, and device actions are read from DeviceLog. The contacts taps must yield exactly
 * the matching dialer, mail, browser and map entries, in order. The external links test edits the
 * backend's link list under State.Sync between openings, to cover many links, one link and none.
 */
using System.Linq;
using System.Threading.Tasks;
using BelroVio.Controls;
using BelroVio.ViewModels.Modules.Abouts;
using BelroVio.ViewModels.Modules.Contacts;
using BelroVio.ViewModels.Modules.Gallery;
using BelroVio.Views;
using Host;
using Stormlion.PhotoBrowser;
using Xamarin.Essentials;
using Xunit;

namespace BelroVio.Tests
{
    /// <summary>
    /// Gallery, contacts, about and external links, opened from the menu as a customer does.
    /// </summary>
    public class ModulesTests
    {
        [Fact]
        public void GalleryShowsImagesAndOpensThePhotoBrowserAtTheTappedOne()
        {
            using (new AppHarness())
            {
                AppHarness.CloseLogin();
                AppHarness.Open("Galleria");
                var gallery = AppHarness.ViewModel<GalleryViewModel>();
                Assert.Equal(new[] { "301", "302", "303", "304" }, gallery.Images.Select(image => image.Id));

                // Tapping the image at index 2 must open the photo browser at that index over all
                // 4 images, showing that image's title.
                AppHarness.Run(gallery.TapImageCommand, gallery.Images.ElementAt(2));
                Assert.Equal(2, PhotoBrowser.LastShown.Index);
                Assert.Equal(4, PhotoBrowser.LastShown.Count);
                Assert.Equal("La piscina", PhotoBrowser.LastShown.Photo.Title);
            }
        }

        [Fact]
        public void ContactsShowPinsContactsHoursAndOpenDialerMailBrowserAndMap()
        {
            using (new AppHarness())
            {
                AppHarness.CloseLogin();
                AppHarness.Open("Contatti");
                // Single() requires exactly one CustomMap among the visible controls.
                var map = UiThread.Invoke(() => Task.FromResult(Screen.Visible(Screen.CurrentPage).OfType<CustomMap>().Single()));
                Assert.Equal(new[] { "Sede di Milano", "Punto ritiro Porta Romana", "Corner Città Studi" }, map.Pins.Select(pin => pin.Label));
                // The camera must be centred on the coordinates that the address tap later logs
                // for Sede di Milano.
                Assert.Equal(45.4642, map.LastCameraUpdate.Position.Latitude);
                Assert.Equal(9.19, map.LastCameraUpdate.Position.Longitude);

                var texts = AppHarness.Texts;
                // Opening hours are checked by position: the four texts starting at Lunedì, and
                // the last two texts of the page.
                Assert.Equal(new[] { "Lunedì", "Chiuso", "Martedì", "09:00 - 19:00" }, texts.SkipWhile(text => text != "Lunedì").Take(4));
                Assert.Equal(new[] { "Domenica", "Chiuso" }, texts.Skip(texts.Count - 2));

                // The taps run in this order, and DeviceLog must then hold exactly these five
                // entries in the same order, so any extra device action fails the test.
                foreach (var contact in new[] { "+39 02 1234567", "info@belrovio.example", "www.belrovio.example", "BelroVio su Facebook" })
                    AppHarness.Tap(contact);
                AppHarness.Run(AppHarness.ViewModel<ContactsViewModel>().AddressTapCommand);
                Assert.Equal(new[]
                {
                    "[PhoneDialer] +39 02 1234567",
                    "[Email] to=info@belrovio.example subject=\"Richieste informazioni\"",
                    "[Browser] http://127.0.0.1/sito",
                    "[Browser] http://127.0.0.1/facebook",
                    "[Map] 45.4642,9.19 name=\"Sede di Milano\""
                }, DeviceLog.Entries);
            }
        }

        [Fact]
        public void AboutShowsTheStoreDescriptionAndContent()
        {
            using (new AppHarness())
            {
                AppHarness.CloseLogin();
                AppHarness.Open("Chi siamo");
                Assert.Equal(new[] { "Chi siamo", "BelroVio nasce nel 2010 dalla passione per il benessere. Oggi accogliamo i nostri clienti a Milano e a Torino." }, AppHarness.Texts);
                // The view model's Description must also be non-empty.
                Assert.False(string.IsNullOrEmpty(AppHarness.ViewModel<AboutViewModel>().Description));
            }
        }

        [Fact]
        public void ExternalLinksListManyOpenOneAtOnceAndLeaveWhenNone()
        {
            using (var h = new AppHarness())
            {
                AppHarness.CloseLogin();
                AppHarness.Open("Link utili");
                Assert.Contains("Sito ufficiale", AppHarness.Texts);
                AppHarness.Tap("Prenota online");
                Assert.Equal(new[] { "[Browser] http://127.0.0.1/prenota" }, DeviceLog.Entries);

                // Removing the second link leaves one. Opening the module then goes straight to
                // the browser with that link and stays on the dashboard.
                var links = h.Backend.State.Store("1").ExternalLinks;
                lock (h.Backend.State.Sync)
                    links.RemoveAt(1);
                AppHarness.Open("Home");
                AppHarness.Open("Link utili");
                Assert.Equal("[Browser] http://127.0.0.1/sito", DeviceLog.Entries.Last());
                Assert.IsType<DashboardPage>(AppHarness.Page);

                lock (h.Backend.State.Sync)
                    links.Clear();
                // With no links left, opening the module replaces the main page, so the reference
                // taken here must differ afterwards while the dashboard is shown.
                var main = AppHarness.Main;
                AppHarness.Open("Link utili");
                Assert.NotSame(main, AppHarness.Main);
                Assert.IsType<DashboardPage>(AppHarness.Page);
            }
        }
    }
}
