/*
 * Lists the user's bookings for the selected store in start-time order and opens a booking's
 * detail page on tap. The constructor subscribes to the login-changed message, so a login or
 * logout reloads the list through InitializeAsync. IsLogged is set to true before each load and
 * turned off only when the API answers unauthorized, which lets the view react to a missing login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BelroVio.Sdk.Exceptions.Response;
using BelroVio.Sdk.Models.Modules.Bookings;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Bookings
{
    public class BookingsViewModel : ViewModelBase, IThemedViewModel
    {
        string _description;
        List<Booking> _bookings;
        
        public BookingsViewModel()
        {
            MessagingCenter.Subscribe<string>(this, MessengerKeys.LoggedChanged, OnLoggedChanged);
        }

        private async void OnLoggedChanged(string obj)
        {
            await InitializeAsync();
        }

        public ICommand TapBookingCommand =>
            new Command(OnTapBookingCommand);

        async void OnTapBookingCommand(object obj)
        {
            // The tapped object is cast before the try block, so anything that is not a Booking
            // throws there and is not logged by the catch below.
            var item = (Booking) obj;

            try
            {
                await NavigationService.NavigateToAsync<BookingViewModel, Booking>(item, AppModule);
            }
            catch (Exception e)
            {
                Console.Write(e);
            }
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public List<Booking> Bookings
        {
            get => _bookings;
            set => SetProperty(ref _bookings, value);
        }

        public override async System.Threading.Tasks.Task InitializeAsync()
        {
            IsBusy = true;
            // IsLogged is reset on every load, so an earlier unauthorized result does not stay
            // after the user logs in.
            IsLogged = true;
            try
            {
                var response = await Sdk.ApiClient.Modules.Bookings.GetBookingsAsync(Variables.SelectedStore);
                SetTheme(response.Theme);
                AppModule.Theme = response.Theme;
                Description = response.Description;
                // OrderBy is ascending and stable. The earliest From comes first, and bookings
                // with equal start times keep the order the API returned them in.
                Bookings = response.Items
                    .OrderBy(item => item.From)
                    .ToList();
            }
            catch (UnauthorizedException)
            {
                IsLogged = false;
            }
            catch (Exception)
            {
                // Any other failure keeps the current list and shows an alert.
                await DialogService.ShowAlertAsync("Errore generico", "Errore", "Ok");
            }
            // This runs after either catch, because the Exception clause covers every failure of
            // the load itself.
            IsBusy = false;
        }
    }
}
