/*
 * Drives the registration modal, where the view binds email, passwords, a UserProfile, a gender
 * label and the application's privacy consents. RegisterCommand validates the fields and stops at
 * the first failure with one alert. It then maps the label to Gender and calls SignUpAsync, which
 * stores the new user in Variables.User. On success it shows a toast, broadcasts LoggedChanged for
 * MenuViewModel and pops two modals; on an API error it shows the server's messages and stays
 * open.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Exceptions;
using BelroVio.Sdk.Exceptions.Response;
using BelroVio.Sdk.Models;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels
{
    public class RegisterViewModel : ViewModelBase
    {
        private string _email;
        private string _password;
        private string _passwordConfirm;
        private UserProfile _profile;
        private string _selectedGender;
        private List<Privacy> _privacys;

        public RegisterViewModel()
        {
            // A fresh profile gives the bound name fields an object to write into.
            Profile = new UserProfile();
            Privacies = Variables.Application.Privacy;
        }

        /// <summary>
        /// A new list on each read; the labels must match the cases in GetGender, or the choice
        /// maps to Unknown.
        /// </summary>
        public List<string> Genders => new List<string>
        {
            "Maschio",
            "Femmina",
            "Altro",
            "Sconosciuto"
        };

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public string PasswordConfirm
        {
            get => _passwordConfirm;
            set => SetProperty(ref _passwordConfirm, value);
        }

        public UserProfile Profile
        {
            get => _profile;
            set => SetProperty(ref _profile, value);
        }
        
        public string SelectedGender
        {
            get => _selectedGender;
            set => SetProperty(ref _selectedGender, value);
        }
        
        public List<Privacy> Privacies
        {
            get => _privacys;
            set => SetProperty(ref _privacys, value);
        }

        /// <summary>
        /// Only pops this modal, going back to whatever page lies beneath it.
        /// </summary>
        public ICommand SignInCommand
        {
            get => new Command(async () =>
            {
                await NavigationService.NavigateModalBackAsync();
            });
        }

        public ICommand RegisterCommand
        {
            get => new Command(OnRegisterCommand);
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
            IsBusy = true;

            // Validation alerts are awaited inside ValidateFields, and IsBusy is cleared before
            // returning so the form stays usable.
            if (!await ValidateFields())
            {
                IsBusy = false;
                return;
            }

            // A gender left unselected is null and maps to Unknown.
            Profile.Gender = GetGender(SelectedGender);

            var registrationResult = await TryRegister(Email, Password, Profile);
            IsBusy = false;
            if (!registrationResult) return;

            MessagingCenter.Send(MessengerKeys.LoggedChanged, MessengerKeys.LoggedChanged);
            // Two pops: the first closes this page and the second the page beneath it, which is
            // the login modal when registration was opened from there.
            await NavigationService.NavigateModalBackAsync();
            await NavigationService.NavigateModalBackAsync();
        }

        private async Task<bool> ValidateFields()
        {
            if (string.IsNullOrEmpty(Email))
            {
                await DialogService.ShowAlertAsync("Compila il campo email", "Errore", "Ok");
                return false;
            }

            // For example, "abcd1234" entered twice passes, while "abc1234" (7 characters) or two
            // differing entries fail with the same alert.
            if (string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(PasswordConfirm) || Password != PasswordConfirm ||
                Password.Length < 8)
            {
                await DialogService.ShowAlertAsync("Controlla le password inserite", "Errore", "Ok");
                return false;
            }

            if (string.IsNullOrEmpty(Profile.FirstName))
            {
                await DialogService.ShowAlertAsync("Compila il campo nome", "Errore", "Ok");
                return false;
            }

            if (string.IsNullOrEmpty(Profile.LastName))
            {
                await DialogService.ShowAlertAsync("Compila il campo cognome", "Errore", "Ok");
                return false;
            }

            // Every consent marked Required must be ticked; optional ones may stay false.
            foreach (var privacy in Privacies)
            {
                if (privacy.Required && !privacy.Value)
                {
                    await DialogService.ShowAlertAsync("La spunta è richiesta", "Errore", "Ok");
                    return false;
                }
            }

            return true;
        }

        private async Task<bool> TryRegister(string email, string password, UserProfile userProfile)
        {
            // 0 means success; error keeps the caught exception so the alerts can be awaited after
            // the try statement.
            const int unprocessableError = 1;
            const int apiError = 2;
            object error = null;
            int isError = 0;
            try
            {
                Variables.User = await ApiClient.User.SignUpAsync(Variables.AppId, email, password, Variables.CurrentDevice, userProfile, Privacies);
                // The toast is only reached when SignUpAsync returned without throwing.
                DialogService.ShowToast("Registrazione avvenuta con successo");
            }
            catch (UnprocessableException e)
            {
                error = e;
                isError = unprocessableError;
            }
            catch (ApiException e)
            {
                error = e;
                isError = apiError;
            }
            switch (isError)
            {
                case unprocessableError:
                    // isError is 1 only after error was set from an UnprocessableException, so
                    // this cast matches; the same holds for case 2.
                    var unprocesableException = (UnprocessableException) error;
                    // The server's validation errors from GetErrors become the alert text.
                    await DialogService.ShowAlertAsync(unprocesableException.GetErrors(), "Errore", "Ok");
                    return false;
                case apiError:
                    var exception = (ApiException) error;
                    await DialogService.ShowAlertAsync(exception.GetMessages(), "Errore", "Ok");
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Any text other than the four labels, including null, falls through to Gender.Unknown.
        /// </summary>
        public Gender GetGender(string selectedGender)
        {
            switch (selectedGender)
            {
                case "Maschio": return Gender.Male;
                case "Femmina": return Gender.Female;
                case "Altro": return Gender.Other;
                case "Sconosciuto": return Gender.Unknown;
            }

            return Gender.Unknown;
        }
    }
}
