/*
 * Runs the booking screens end to end through AppHarness, whose static helpers open menu modules,
 * run view-model commands, tap labelled controls and read the visible texts, dialogs and toasts.
 * Each test's harness instance exposes the backend state, which is read or changed only under
 * State.Sync. Customer 42 signs in either directly or from the login prompt, and the tests check
 * both the screens and the bookings stored for that customer on the backend. Disposing the backend
 * partway through checks that a failed load shows the generic error dialog and leaves IsBusy
 * false.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Backend;
using BelroVio.Components;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Modules.Bookings;
using BelroVio.ViewModels.Modules.ExpressBookings;
using BelroVio.ViewModels.Modules.Promotions;
using BelroVio.ViewModels.Navigation;
using BelroVio.Views.Modules.Bookings;
using Host;
using Xamarin.Forms;
using Xunit;

namespace BelroVio.Tests
{
    public class BookingTests
    {
        /// <summary>
        /// Opens promotion 601 from the Promozioni list and runs its booking request, then returns
        /// the form's view model. An AppHarness must already be running, because every step acts on
        /// the launched app.
        /// </summary>
        static RequestBookingViewModel OpenRequestForm()
        {
            AppHarness.Open("Promozioni");
            AppHarness.Run(AppHarness.ViewModel<PromotionsViewModel>().TapPromotionCommand, AppHarness.ViewModel<PromotionsViewModel>().Promotions.First(p => p.Id == "601"));
            AppHarness.Run(AppHarness.ViewModel<PromotionViewModel>().RequestBookingCommand);
            return AppHarness.ViewModel<RequestBookingViewModel>();
        }

        /// <summary>
        /// Counts customer 42's stored bookings. The read holds State.Sync so it cannot interleave
        /// with other code that locks the same object. The tests expect 2 after a rejected send and
        /// 3 after a successful one.
        /// </summary>
        static int BookingsOnServer(AppHarness h)
        {
            lock (h.Backend.State.Sync)
                return h.Backend.State.FindCustomer("42").Bookings.Count;
        }

        [Fact]
        public void BookingsNeedLoginThenListSortedAndOpenDetailOfTheBookedItem()
        {
            // Built with false so that the module 10 theme can be set before h.Launch starts the
            // app.
            using (var h = new AppHarness(false))
            {
                lock (h.Backend.State.Sync)
                    h.Backend.State.DefaultStore.Module(10)["theme"] = 2;
                h.Launch();
                // Opening Prenotazioni signed out must show RequireLogin instead of the list.
                AppHarness.CloseLogin();
                AppHarness.Open("Prenotazioni");
                Assert.True(AppHarness.Shows<RequireLogin>());

                AppHarness.SignInFromPrompt();
                var list = AppHarness.ViewModel<BookingsViewModel>();
                Assert.False(AppHarness.Shows<RequireLogin>());
                // The list must hold exactly bookings 1701 and 1702, in that order.
                Assert.Equal(new[] { "1701", "1702" }, list.Bookings.Select(b => b.Id));
                Assert.Contains("Massaggio rilassante", AppHarness.Texts);

                // Each tuple holds the list index, the expected image URI prefix and the exact
                // ordered texts of the detail page. Prices are formatted with C2, so the expected
                // strings follow the current culture's currency format.
                foreach (var (index, image, texts) in new[]
                {
                    (0, "http://127.0.0.1/img/services/503.jpg", new[] { "Massaggio rilassante", "Massaggio di 50 minuti con oli essenziali",
                        "Prezzo: " + 60.0.ToString("C2"), "Punti: 60", "IN PROMOZIONE", "Massaggio di 50 minuti con oli essenziali. Un trattamento eseguito da personale qualificato con prodotti selezionati." }),
                    (1, "http://127.0.0.1/img/promotions/pacchetto-viso.jpg", new[] { "Pacchetto viso", "Pulizia del viso + trattamento anti-age",
                        "Prezzo: " + 99.0.ToString("C2"), "Punti: 100", "IN PROMOZIONE", "Due trattamenti viso a un prezzo speciale." })
                })
                {
                    // The module is reopened on every pass, because the previous pass ends on the
                    // detail page after closing the modal form.
                    AppHarness.Open("Prenotazioni");
                    list = AppHarness.ViewModel<BookingsViewModel>();
                    AppHarness.Run(list.TapBookingCommand, list.Bookings[index]);
                    Assert.IsType<BookingPage>(AppHarness.Page);
                    // The page's texts must equal the tuple's texts followed by the bracketed
                    // button label, so an added or reordered label fails the test.
                    Assert.Equal(texts.Append("[PRENOTA]"), AppHarness.Texts);
                    // Image sources are read on the UI thread. StartsWith lets anything follow the
                    // expected URI, and the null check skips images that have no URI source.
                    Assert.Contains(UiThread.Invoke(() => Task.FromResult(Screen.Visible(Screen.CurrentPage).OfType<Image>()
                        .Select(i => (i.Source as UriImageSource)?.Uri.ToString()).ToList())), uri => uri?.StartsWith(image) == true);

                    AppHarness.Tap("PRENOTA");
                    Assert.IsType<RequestBookingPage>(AppHarness.Page);
                    Assert.Equal(texts[0], AppHarness.Texts[0]);
                    // Pops the modal request form so that the next pass starts from a plain
                    // navigation stack.
                    AppHarness.Do(() => Application.Current.MainPage.Navigation.PopModalAsync());
                }

                // With the backend disposed, reloading the list must show the generic error and
                // must not leave the view model busy.
                h.Backend.Dispose();
                AppHarness.Open("Prenotazioni");
                Assert.Equal("Errore | Errore generico", AppHarness.Dialogs.Last());
                Assert.False(AppHarness.ViewModel<BookingsViewModel>().IsBusy);
            }
        }

        [Fact]
        public void RequestBookingChecksMessageShowsServerErrorsSendsAndListsIt()
        {
            using (var h = new AppHarness())
            {
                AppHarness.SignIn();
                var form = OpenRequestForm();
                Assert.IsType<RequestBookingPage>(AppHarness.Page);
                Assert.Contains("Pacchetto viso", AppHarness.Texts);

                // An empty message stops the send at validation and adds a single error to
                // Message.Errors.
                AppHarness.Run(form.SendBookingCommand);
                Assert.Equal(new[] { "Inserisci il messaggio" }, form.Message.Errors);

                // With show_booking off on promotion 601, the server rejects the send. The count
                // stays at 2, which shows nothing was stored. The flag is then restored for the
                // next send.
                var promotion = StoreData.FindById(h.Backend.State.DefaultStore.Promotions, "601");
                lock (h.Backend.State.Sync)
                    promotion["show_booking"] = false;
                AppHarness.Do(() => form.Message.Value = "Sabato mattina");
                AppHarness.Run(form.SendBookingCommand);
                Assert.Contains("Errore | Il servizio selezionato non è prenotabile.\n", AppHarness.Dialogs);
                Assert.Equal(2, BookingsOnServer(h));
                lock (h.Backend.State.Sync)
                    promotion["show_booking"] = true;

                // Toasts are cleared so that the success toast can only come from this send.
                UserDialogs.ClearToasts();
                AppHarness.Do(() =>
                {
                    form.DateFrom.Value = new DateTime(2027, 5, 8);
                    // The 45 seconds must be dropped: the stored booking is expected to start at
                    // 14:30:00.
                    form.TimeFrom.Value = new TimeSpan(14, 30, 45);
                });
                AppHarness.Run(form.SendBookingCommand);
                Assert.Contains("Prenotazione effettuata con successo", UserDialogs.Toasts);
                // After a successful send the form closes and the promotion detail is shown again.
                Assert.IsType<Views.Modules.Promotions.PromotionPage>(AppHarness.Page);

                AppHarness.Open("Prenotazioni");
                // The new booking is expected at the end of the list, after the two seeded ones.
                var booking = AppHarness.ViewModel<BookingsViewModel>().Bookings.Last();
                Assert.Equal(("Pacchetto viso", new DateTime(2027, 5, 8, 14, 30, 0), "Sabato mattina"), (booking.Title, booking.From, booking.Message));
            }
        }

        [Fact]
        public void RequestBookingSignedOutNeedsLoginAndSendsAfterSignInFromPrompt()
        {
            using (var h = new AppHarness())
            {
                // Signed out, the form still opens but shows RequireLogin, and sending raises the
                // must-be-logged-in error dialog.
                AppHarness.CloseLogin();
                var form = OpenRequestForm();
                Assert.True(AppHarness.Shows<RequireLogin>());
                AppHarness.Do(() => form.Message.Value = "Domani");
                AppHarness.Run(form.SendBookingCommand);
                Assert.Contains("Errore | Devi essere loggato per poter prenotare un servizio", AppHarness.Dialogs);

                // After signing in from the prompt, the same form view model sends successfully,
                // which raises the backend count from 2 to 3.
                AppHarness.SignInFromPrompt();
                Assert.False(AppHarness.Shows<RequireLogin>());
                Assert.Contains("Pacchetto viso", AppHarness.Texts);
                AppHarness.Run(form.SendBookingCommand);
                Assert.Equal(3, BookingsOnServer(h));
            }
        }

        [Fact]
        public void ExpressBookingNeedsLoginThenSendsSelectedItems()
        {
            using (var h = new AppHarness())
            {
                AppHarness.CloseLogin();
                AppHarness.Open("Prenotazione rapida");
                Assert.True(AppHarness.Shows<RequireLogin>());

                AppHarness.SignInFromPrompt();
                Assert.False(AppHarness.Shows<RequireLogin>());
                var form = AppHarness.ViewModel<ExpressBookingFormPageViewModel>();
                // Three items must be offered, and the date must default to today.
                Assert.Equal(new[] { "1301", "1302", "1303" }, form.Items.Select(i => i.Id));
                Assert.Equal(DateTime.Today, form.ExpressBooking.Date);

                UserDialogs.ClearToasts();
                AppHarness.Do(() =>
                {
                    // Only the second item is selected, so the backend must receive the single
                    // item id 1302.
                    form.Items[1].IsSelected = true;
                    form.ExpressBooking.Date = new DateTime(2027, 6, 1);
                    form.ExpressBooking.Message = "Per due";
                });
                AppHarness.Tap("INVIA LA PRENOTAZIONE");
                lock (h.Backend.State.Sync)
                {
                    // Single() also asserts that exactly one express booking was stored.
                    var sent = h.Backend.State.ExpressBookings.Single();
                    Assert.Equal((new DateTime(2027, 6, 1), "Per due", "1302"), (sent.Date, sent.Message, string.Join(",", sent.ItemIds)));
                }
                Assert.Contains("Prenotazione effettuata con successo", UserDialogs.Toasts);
                // After sending, the express booking form must no longer be the current page.
                Assert.IsNotType<Views.Modules.ExpressBookings.ExpressBookingFormPage>(AppHarness.Page);
            }
        }
    }
}
