/*
 * Drives the login modal, with Email and Password bound from the view. Signing in goes through
 * TryAuthenticate, which calls the API, stores the returned user in Variables.User and shows an
 * alert on failure. On success it broadcasts LoggedChanged, which MenuViewModel handles to install
 * the token, then closes the modal. The other commands open the registration modal, open a browser
 * page for password reset, or close the modal.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Exceptions;
using BelroVio.Sdk.Exceptions.Response;
using BelroVio.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BelroVio.ViewModels
{
    public class LoginViewModel : ViewModelBase
    {
        private string _email;
        private string _password;
        private bool _areCredentialsInvalid;

        public LoginViewModel()
        {
            AreCredentialsInvalid = false;
        }

        public string Email
        {
            get { return _email; }
            set
            {
                if (value == _email)
                    return;
                _email = value;
                OnPropertyChanged();
            }
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public bool AreCredentialsInvalid
        {
            get => _areCredentialsInvalid;
            set => SetProperty(ref _areCredentialsInvalid, value);
        }

        /// <summary>
        /// Each read builds a new Command around the handler.
        /// </summary>
        public ICommand SignInCommand {
            get => new Command(OnSignInCommand);
        }

        public ICommand RegisterCommand
        {
            get => new Command(OnRegisterCommand);
        }

        public ICommand RecoveryCommand
        {
            get => new Command(OnRecoveryCommand);
        }

        public ICommand CloseModal
        {
            get => new Command(OnCloseModal);
        }

        private async void OnCloseModal()
        {
            await NavigationService.NavigateModalBackAsync();
        }
        
        private async void OnRegisterCommand()
        {
            await NavigationService.NavigateModalAsync<RegisterViewModel>();
        }

        private async void OnRecoveryCommand()
        {
            await Browser.OpenAsync(
                $"{Variables.Protocol}://{Variables.Url}/applications/{Variables.AppId}/password/reset");
        }
        
        private async void OnSignInCommand()
        {
            IsBusy = true;
            var loginResult = await TryAuthenticate(Email, Password);
            AreCredentialsInvalid = !loginResult;
            // IsBusy is cleared before the early return, so a failed attempt leaves the form
            // usable.
            IsBusy = false;
            if (AreCredentialsInvalid) return;

            MessagingCenter.Send(MessengerKeys.LoggedChanged, MessengerKeys.LoggedChanged);
            await NavigationService.NavigateModalBackAsync();
        }

        private async Task<bool> TryAuthenticate(string email, string password)
        {
            // Empty fields fail without any alert, so the view only sees AreCredentialsInvalid
            // turn true.
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password)) return false;
            const int badCredentials = 1;
            const int genericError = 2;
            // 0 means success; the catch blocks only record which error happened, and the alerts
            // are awaited after the try statement.
            int isError = 0;
            try
            {
                // Exceptions that are neither of the two caught types propagate out to
                // OnSignInCommand.
                Variables.User = await ApiClient.User.LogInAsync(Variables.AppId, email, password, Variables.CurrentDevice);
            }
            catch (UnauthorizedException)
            {
                isError = badCredentials;
            }
            catch (ApiException)
            {
                isError = genericError;
            }
            switch (isError)
            {
                case badCredentials:
                    await DialogService.ShowAlertAsync("Dati di accesso errati", "Errore", "Ok");
                    return false;
                case genericError:
                    await DialogService.ShowAlertAsync("Errore di login, riprova più tardi", "Errore", "Ok");
                    return false;
                default:
                    return true;
            }
        }
    }
}
