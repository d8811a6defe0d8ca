using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using BelroVio.Controls;
using BelroVio.Sdk;
using BelroVio.ViewModels;
using BelroVio.ViewModels.Navigation;
using BelroVio.Views;
using Host;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace BelroVio.Tests
{
    /// <summary>
    /// The customer's account: login, password reset, register, logout and the stored sign-in.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// Read on the UI thread; 0 means the login modal opened at launch has been dismissed.
        /// </summary>
        private static int ModalCount =>
            UiThread.Invoke(() => Task.FromResult(Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack.Count));

        /// <summary>
        /// Counts the backend's recorded requests whose path ends with the suffix, so a 0 for
        /// "/login" proves the app stopped before calling the server.
        /// </summary>
        private static int Calls(AppHarness h, string path)
        {
            lock (h.Backend.State.Sync)
                return h.Backend.State.Requests.Count(r => r.Path.EndsWith(path));
        }

        [Fact]
        public void LoginChecksFieldsRejectsWrongPasswordAndSignsIn()
        {
            using (var h = new AppHarness())
            {
                var login = AppHarness.ViewModel<LoginViewModel>();
                // An empty password is caught by the app itself: the inline message and flag
                // appear, with no dialog and no request.
                AppHarness.SignIn("mario.rossi@example.com", "");
                Assert.True(login.AreCredentialsInvalid);
                Assert.Contains("Inserisci email e password", AppHarness.Texts);
                Assert.Empty(AppHarness.Dialogs);
                Assert.Equal(0, Calls(h, "/login"));

                AppHarness.SignIn("mario.rossi@example.com", "wrong");
                // A wrong password reaches the server and gives exactly one error dialog, recorded
                // as "Errore | <message>", and no signed-in user.
                Assert.Equal(new[] { "Errore | Dati di accesso errati" }, AppHarness.Dialogs);
                Assert.Null(Variables.User);

                AppHarness.SignIn("mario.rossi@example.com", "Password1!");
                Assert.Equal("42", Variables.User.Id);
                Assert.False(login.AreCredentialsInvalid);
                Assert.Equal(0, ModalCount);
                Assert.IsType<DashboardPage>(AppHarness.Page);
                // The token is kept in AppSettings and also set on ApiClient as a "Bearer <token>"
                // parameter for later calls.
                Assert.Equal(Variables.User.Device.JwtToken, AppSettings.AccessToken);
                Assert.Equal("Bearer " + AppSettings.AccessToken, ApiClient.TokenParameter.Value);
                Assert.Contains("Logout", AppHarness.MenuTexts);
                Assert.DoesNotContain("Login", AppHarness.MenuTexts);
            }
        }

        [Fact]
        public void ForgottenPasswordOpensTheResetPage()
        {
            using (var h = new AppHarness())
            {
                AppHarness.Tap("Password dimenticata?");
                // The harness points BELROVIO_URL at the test backend, so the reset address is
                // built from its host and port plus the app's Id, and the Browser stub logs it.
                Assert.Contains($"[Browser] http://{h.Backend.HostAndPort}/applications/{Constants.AppId}/password/reset", DeviceLog.Entries);
            }
        }

        [Fact]
        public void RegisterChecksFieldsInOrderShowsServerErrorsAndSignsIn()
        {
            using (var h = new AppHarness())
            {
                AppHarness.Tap("Non hai un account? Registrati");
                var page = Assert.IsType<RegisterPage>(AppHarness.Page);
                var register = (RegisterViewModel)page.BindingContext;

                // Clears the recorded dialogs first so each run must raise exactly the one alert
                // given, not an earlier one.
                void Expect(string alert)
                {
                    lock (Phone.Dialogs) Phone.Dialogs.Clear();
                    AppHarness.Run(register.RegisterCommand);
                    Assert.Equal(new[] { "Errore | " + alert }, AppHarness.Dialogs);
                }

                // The checks fire in a fixed order (email, matching passwords, first name, last
                // name, required tick), each revealed only once the previous field is filled.
                Expect("Compila il campo email");
                AppHarness.Do(() => { register.Email = "mario.rossi@example.com"; register.Password = "Segreta12"; register.PasswordConfirm = "Segreta13"; });
                Expect("Controlla le password inserite");
                AppHarness.Do(() => register.PasswordConfirm = "Segreta12");
                Expect("Compila il campo nome");
                AppHarness.Do(() => register.Profile.FirstName = "Anna");
                Expect("Compila il campo cognome");
                AppHarness.Do(() => register.Profile.LastName = "Bianchi");
                Expect("La spunta è richiesta");
                // None of the client-side checks sends a request.
                Assert.Equal(0, Calls(h, "/register"));

                // Single also asserts that exactly one privacy consent is required.
                AppHarness.Do(() => register.Privacies.Single(p => p.Required).Value = true);
                // The already-registered address passes every local check and is rejected by the
                // server; its message is matched with its trailing line break.
                Expect("L'indirizzo email è già stato utilizzato.\n");

                // Found among the page's visible elements on the UI thread; Single asserts the
                // form shows one date picker.
                var picker = UiThread.Invoke(() => Task.FromResult(Screen.Visible(page).OfType<MyDatePicker>().Single()));
                var birthday = new DateTime(1990, 5, 17);
                AppHarness.Do(() =>
                {
                    register.Email = "anna.bianchi@example.com";
                    register.SelectedGender = "Femmina";
                    // The date is set on the control, not on the view model, so the check below
                    // proves the binding writes Profile.Birthday.
                    picker.Date = birthday;
                });
                Assert.Equal(birthday, register.Profile.Birthday);
                // Cleared so the success toast checked below can only come from this registration.
                UserDialogs.ClearToasts();
                AppHarness.Run(register.RegisterCommand);

                Assert.Contains("Registrazione avvenuta con successo", UserDialogs.Toasts);
                Assert.Equal("anna.bianchi@example.com", Variables.User.Email);
                Assert.Equal(Variables.User.Device.JwtToken, AppSettings.AccessToken);
                Assert.Equal(0, ModalCount);
                lock (h.Backend.State.Sync)
                {
                    var customer = h.Backend.State.Customers.Single(c => c.Email == "anna.bianchi@example.com");
                    // The server keeps the birthday with a midnight time, and the gender chosen as
                    // "Femmina" reaches it as "F".
                    Assert.Equal("1990-05-17 00:00:00", customer.Profile["birthday"].ToString());
                    Assert.Equal("F", customer.Profile["gender"].ToString());
                }
            }
        }

        [Fact]
        public void LogoutFromTheMenuEndsTheSignIn()
        {
            using (var h = new AppHarness())
            {
                AppHarness.SignIn("mario.rossi@example.com", "Password1!");
                AppHarness.Tap("Servizi");
                Assert.NotNull(AppSettings.AccessToken);

                // Logout must drop the token everywhere: the signed-in user, AppSettings, the
                // ApiClient parameter and the backend's own token list.
                AppHarness.Run(AppHarness.Menu.GoLogoutCommand);

                Assert.Null(Variables.User);
                Assert.Null(AppSettings.AccessToken);
                Assert.Null(ApiClient.TokenParameter);
                lock (h.Backend.State.Sync)
                    Assert.Empty(h.Backend.State.Tokens);
                Assert.IsType<DashboardPage>(AppHarness.Page);
                Assert.Contains("Login", AppHarness.MenuTexts);
            }
        }

        [Fact]
        public void StoredSignInIsRestoredAndARejectedOneDropped()
        {
            using (var h = new AppHarness())
            {
                AppHarness.SignIn("mario.rossi@example.com", "Password1!");

                // Launch clears the app's static state but keeps the preferences folder, so the
                // stored token survives as on a phone and signs the customer in with no login
                // modal.
                h.Launch();
                Assert.Equal("42", Variables.User.Id);
                Assert.IsType<DashboardPage>(AppHarness.Page);
                Assert.Equal(0, ModalCount);
                Assert.Contains("Logout", AppHarness.MenuTexts);

                // With the backend no longer knowing the stored token, the next launch must
                // discard it and show the login page instead of the dashboard.
                lock (h.Backend.State.Sync)
                    h.Backend.State.Tokens.Clear();
                h.Launch();
                Assert.Null(Variables.User);
                Assert.Null(AppSettings.AccessToken);
                Assert.Null(ApiClient.TokenParameter);
                Assert.IsType<LoginPage>(AppHarness.Page);
            }
        }
    }
}
