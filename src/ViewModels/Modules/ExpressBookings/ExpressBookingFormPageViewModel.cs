/*
 * Loads an express-booking form for the selected store and posts the user's booking back to the
 * API. InitializeAsync fetches the theme, description and bookable items, and starts a fresh
 * ExpressBooking dated today. The send command copies Items onto that booking before posting it.
 * The constructor subscribes to LoggedChanged so the form reloads whenever login state changes.
 * IsLogged is reset to true on each load and turned false only when the API raises
 * UnauthorizedException.
 */
using BelroVio.Sdk;
using BelroVio.Sdk.Exceptions;
using BelroVio.Sdk.Exceptions.Response;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.ExpressBookings;
using BelroVio.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.ExpressBookings
{
    public class ExpressBookingFormPageViewModel : ViewModelBase, IThemedViewModel
    {
        private string _description;
        private List<ExpressBookingItem> _items;
        private ExpressBooking _expressBooking;

        public ExpressBookingFormPageViewModel()
        {
            // The message payload is ignored; any LoggedChanged message simply reruns
            // InitializeAsync for this instance.
            MessagingCenter.Subscribe<string>(this, MessengerKeys.LoggedChanged, OnLoggedChanged);
        }

        private async void OnLoggedChanged(string obj)
        {
            await InitializeAsync();
        }

        public ICommand SendExpressBookingCommand => new Command(OnSendExpressBookingCommand);

        private async void OnSendExpressBookingCommand()
        {
            try
            {
                // Items is attached at send time, so the booking carries whatever list the view
                // has bound by then.
                this.ExpressBooking.Items = Items;
                await ApiClient.Modules.ExpressBookings.PostExpressBookingAsync(Variables.SelectedStore, this.ExpressBooking);
                DialogService.ShowToast("Prenotazione effettuata con successo", 5000);
                // Navigating back happens only after a successful post; every caught failure
                // leaves the user on the form.
                await NavigationService.NavigateBackAsync();
            }
            catch (UnauthorizedException)
            {
                await DialogService.ShowAlertAsync("Devi essere loggato per poter prenotare", "Errore",
                    "Ok");
            }
            catch (UnprocessableException e)
            {
                // A validation failure shows the server's error text from GetErrors rather than a
                // fixed message.
                await DialogService.ShowAlertAsync(e.GetErrors(), "Errore", "Ok");
            }
            catch (ApiException)
            {
                await DialogService.ShowAlertAsync("Errore generico", "Errore",
                    "Ok");
            }
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public ExpressBooking ExpressBooking
        {
            get => _expressBooking;
            set => SetProperty(ref _expressBooking, value);
        }

        public List<ExpressBookingItem> Items
        {
            get => _items;
            set => SetProperty(ref _items, value);
        }

        public override async Task InitializeAsync()
        {
            IsBusy = true;
            IsLogged = true;
            try
            {
                var content = await ApiClient.Modules.ExpressBookings.GetBookingItemsAsync(Variables.SelectedStore);
                SetTheme(content.Theme);
                this.Description = content.Description;
                // A new booking is built on every load, so a reload after a login change drops
                // anything entered into the previous ExpressBooking.
                this.ExpressBooking = new ExpressBooking {
                    Date = DateTime.Today
                };
                this.Items = content.Items;
            }
            catch (UnauthorizedException)
            {
                // Description, ExpressBooking and Items keep whatever they held before; IsBusy is
                // still cleared below.
                IsLogged = false;
            }
            IsBusy = false;
        }
    }
}
