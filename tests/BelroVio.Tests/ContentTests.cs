/*
 * Opens each content module from the menu, taps labelled items and compares the visible texts.
 * Shares are checked through DeviceLog entries, and gallery taps through PhotoBrowser.LastShown,
 * which is reset to null before each tap. Tests built with AppHarness(false) change module themes
 * or promotion flags in backend state under State.Sync, then call h.Launch so the app starts with
 * that data. Several tests dispose the backend partway through and check that sharing an already
 * opened item records no crash, or that a failed action shows the generic error dialog.
 */
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using AiForms.Layouts;
using BelroVio.Sdk.Models.Modules.Services;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Modules.Bookings;
using BelroVio.ViewModels.Navigation;
using BelroVio.Views.Modules.Bookings;
using BelroVio.Views.Modules.Events;
using BelroVio.Views.Modules.Offers;
using BelroVio.Views.Modules.Posts;
using BelroVio.Views.Modules.Promotions;
using BelroVio.Views.Modules.Services;
using Host;
using Stormlion.PhotoBrowser;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace BelroVio.Tests
{
    /// <summary>
    /// Services, Promotions, Offers, Posts and Events, each opened from its menu module.
    /// </summary>
    public class ContentTests
    {
        /// <summary>
        /// Passes when any DeviceLog entry starts with the share record for this title. Only the
        /// prefix is matched, so any fields that follow the title are ignored.
        /// </summary>
        private static void Shared(string title) =>
            Assert.Contains(DeviceLog.Entries, e => e.StartsWith($"[Share] title=\"{title}\""));

        [Fact]
        public void ServicesCategoriesServiceDetailGalleryShareAndBooking()
        {
            using (new AppHarness())
            {
                AppHarness.SignIn();
                AppHarness.Open("Servizi");
                Assert.IsType<ServiceCategoriesPage>(AppHarness.Page);
                Assert.Contains("Trattamenti corpo", AppHarness.Texts);
                Assert.Contains("Consulenza gratuita", AppHarness.Texts);

                // Some entries in the categories list open straight to a service detail, with the
                // price labels Gratis and A Richiesta. A category such as Trattamenti viso opens a
                // ServicesPage instead.
                AppHarness.Tap("Consulenza gratuita");
                Assert.Contains("Prezzo: Gratis", AppHarness.Texts);
                AppHarness.Open("Servizi");
                AppHarness.Tap("Percorso benessere su misura");
                Assert.Contains("Prezzo: A Richiesta", AppHarness.Texts);
                Assert.Contains("Punti: 150", AppHarness.Texts);

                AppHarness.Open("Servizi");
                AppHarness.Tap("Trattamenti viso");
                Assert.IsType<ServicesPage>(AppHarness.Page);
                Assert.Contains("Trattamento anti-age", AppHarness.Texts);
                AppHarness.Tap("Pulizia del viso");
                Assert.IsType<ServicePage>(AppHarness.Page);
                // The numeric price is compared through C2 formatting, so the check holds in any
                // culture.
                Assert.Contains("Prezzo: " + 45.0.ToString("C2"), AppHarness.Texts);
                Assert.Contains("Punti: 45", AppHarness.Texts);

                // Reset so that the index and count checks can only come from this tap.
                PhotoBrowser.LastShown = null;
                AppHarness.Tap("Visualizza Galleria");
                // The gallery button is expected to open at the first photo, and with more than
                // one photo.
                Assert.Equal(0, PhotoBrowser.LastShown.Index);
                Assert.True(PhotoBrowser.LastShown.Count > 1);
                AppHarness.Tap("Condividi");
                Shared("Pulizia del viso");

                AppHarness.Tap("PRENOTA");
                Assert.IsType<RequestBookingPage>(AppHarness.Page);
                // The booking form's Bookable must be the service that was open, read through a
                // cast to Service.
                Assert.Equal("Pulizia del viso", ((Service)AppHarness.ViewModel<RequestBookingViewModel>().Bookable).Title);
            }
        }

        [Fact]
        public void PromotionsListDetailAndShare()
        {
            using (var h = new AppHarness())
            {
                AppHarness.CloseLogin();
                AppHarness.Open("Promozioni");
                Assert.IsType<PromotionsPage>(AppHarness.Page);
                Assert.Contains("Massaggio di coppia", AppHarness.Texts);
                AppHarness.Tap("Pacchetto viso");
                Assert.IsType<PromotionPage>(AppHarness.Page);
                var texts = AppHarness.Texts;
                // The detail must show the discount, both prices (99 and 115) and the points.
                Assert.Contains("Sconto -15%", texts);
                Assert.Contains(99.0.ToString("C2"), texts);
                Assert.Contains(115.0.ToString("C2"), texts);
                Assert.Contains("Punti: 100", texts);
                AppHarness.Tap("Condividi");
                Shared("Pacchetto viso");

                AppHarness.Open("Promozioni");
                // The backend is disposed after returning to the list. Opening the already loaded
                // promotion and sharing it must record no crash.
                h.Backend.Dispose();
                AppHarness.Tap("Pacchetto viso");
                AppHarness.Tap("Condividi");
                Assert.Empty(AppHarness.Crashes);
            }
        }

        [Fact]
        public void PromotionDetailHidesTheDiscountPricesPointsAndBookingItLacks()
        {
            using (var h = new AppHarness(false))
            {
                // Module 8's theme is set to 2, and promotion 602 has its price, points and
                // booking flags turned off, all before launch.
                lock (h.Backend.State.Sync)
                {
                    h.Backend.State.DefaultStore.Module(8)["theme"] = 2;
                    var promotion = h.Backend.State.DefaultStore.Promotions.Single(p => (string)p["id"] == "602");
                    foreach (var key in new[] { "show_price", "show_points", "show_booking" })
                        promotion[key] = false;
                }
                h.Launch();
                AppHarness.CloseLogin();
                AppHarness.Open("Promozioni");
                AppHarness.Tap("Massaggio di coppia");
                // Take(3) and Skip(3) together pin the whole text list: title, two date lines,
                // description and the share button. No price, points or booking label may appear.
                Assert.Equal(new[] { "Massaggio di coppia", "Dal 01-02-2027", "Al 31-03-2027" }, AppHarness.Texts.Take(3));
                Assert.Equal(new[] { "Regala un momento di relax a chi ami.", "[Condividi]" }, AppHarness.Texts.Skip(3));
            }
        }

        [Fact]
        public void BoardListsAlternateTheImageSide()
        {
            using (var h = new AppHarness(false))
            {
                // Module 7's theme is set to 1 before launch.
                lock (h.Backend.State.Sync)
                    h.Backend.State.DefaultStore.Module(7)["theme"] = 1;
                h.Launch();
                AppHarness.CloseLogin();
                AppHarness.Open("Notizie");
                // Reads, on the UI thread, the grid column of the single image in each row of the
                // single wrap layout. The expected 1, 0 puts the first row's image in column 1 and
                // the second row's in column 0.
                var rows = UiThread.Invoke(() => Task.FromResult(Screen.Visible(Screen.CurrentPage).OfType<RepeatableWrapLayout>().Single().Children
                    .Select(row => Grid.GetColumn(((Grid)row).Children.OfType<Image>().Single())).ToList()));
                Assert.Equal(new[] { 1, 0 }, rows);
            }
        }

        [Fact]
        public void OffersListDetailGalleryAndShare()
        {
            using (new AppHarness())
            {
                AppHarness.CloseLogin();
                AppHarness.Open("Offerte");
                Assert.IsType<OffersPage>(AppHarness.Page);
                Assert.Contains("Happy hour benessere", AppHarness.Texts);
                AppHarness.Tap("Sconto di primavera");
                Assert.IsType<OfferPage>(AppHarness.Page);
                Assert.Contains("Per tutto il mese di aprile, il 20% di sconto sui trattamenti corpo.", AppHarness.Texts);
                // Reset so that the Count check cannot pass on a value left by an earlier tap.
                PhotoBrowser.LastShown = null;
                AppHarness.Tap("Visualizza Galleria");
                Assert.True(PhotoBrowser.LastShown.Count > 1);
                AppHarness.Tap("Condividi");
                Shared("Sconto di primavera");
            }
        }

        [Fact]
        public void PostsListDetailAndShare()
        {
            using (var h = new AppHarness())
            {
                AppHarness.CloseLogin();
                AppHarness.Open("Notizie");
                Assert.IsType<PostsPage>(AppHarness.Page);
                Assert.Contains("Consigli per la pelle in inverno", AppHarness.Texts);
                AppHarness.Tap("Apre la nuova area relax");
                Assert.IsType<PostPage>(AppHarness.Page);
                Assert.Contains("Da questo mese è disponibile la nuova area relax con tisaneria.", AppHarness.Texts);
                AppHarness.Tap("Condividi");
                Shared("Apre la nuova area relax");

                AppHarness.Open("Notizie");
                // The backend is disposed after returning to the list. Opening the loaded post and
                // sharing it must record no crash.
                h.Backend.Dispose();
                AppHarness.Tap("Apre la nuova area relax");
                AppHarness.Tap("Condividi");
                Assert.Empty(AppHarness.Crashes);
            }
        }

        [Fact]
        public void EventsListDetailSubscribeUnsubscribeAndShare()
        {
            using (var h = new AppHarness())
            {
                AppHarness.SignIn();
                AppHarness.Open("Eventi");
                Assert.IsType<EventsPage>(AppHarness.Page);
                Assert.Contains("Open day", AppHarness.Texts);
                AppHarness.Tap("Serata benessere");
                Assert.IsType<EventPage>(AppHarness.Page);
                Assert.Contains("Una serata per scoprire i nostri trattamenti.", AppHarness.Texts);

                UserDialogs.ClearToasts();
                // Subscribing must show exactly one toast, record event 901 for customer 42 and
                // replace the Iscriviti button.
                AppHarness.Tap("Iscriviti");
                Assert.Equal(new[] { "Iscritto con successo" }, UserDialogs.Toasts);
                lock (h.Backend.State.Sync)
                    Assert.Contains("901", h.Backend.State.FindCustomer("42").SubscribedEvents);
                Assert.DoesNotContain("[Iscriviti]", AppHarness.Texts);

                // Unsubscribing empties the customer's subscribed events and brings back Iscriviti
                // in place of Disiscriviti.
                AppHarness.Tap("Disiscriviti");
                Assert.Equal("Disiscritto con successo", UserDialogs.Toasts.Last());
                lock (h.Backend.State.Sync)
                    Assert.Empty(h.Backend.State.FindCustomer("42").SubscribedEvents);
                Assert.Contains("[Iscriviti]", AppHarness.Texts);
                Assert.DoesNotContain("[Disiscriviti]", AppHarness.Texts);

                AppHarness.Tap("Condividi");
                Shared("Serata benessere");

                // With the backend gone, subscribing fails with the generic error and the button
                // still reads Iscriviti.
                h.Backend.Dispose();
                AppHarness.Tap("Iscriviti");
                Assert.Equal("Errore | Errore generico", AppHarness.Dialogs.Last());
                Assert.Contains("[Iscriviti]", AppHarness.Texts);
            }
        }
    }
}
