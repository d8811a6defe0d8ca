/*
 * Shows one booking in detail. InitializeAsync receives a summary Booking, shows its title at
 * once, fetches the full booking for the selected store and replaces the title. It then picks the
 * booked item and builds bold price and points lines from it. RequestBookingCommand opens the
 * request form modally, passing that item along. IsBusy is cleared in a finally block, but an
 * exception from the fetch still leaves InitializeAsync and skips everything after it.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk.Models.Interfaces;
using BelroVio.Sdk.Models.Modules.Bookings;
using BelroVio.Sdk.Models.Modules.Promotions;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Bookings
{
    public class BookingViewModel : ViewModelBase<Booking>, IThemedViewModel
    {
        private Booking _booking;
        private IBookable _service;
        private FormattedString _formattedPoints;
        private FormattedString _formattedPrice;

        public Booking Booking
        {
            get => _booking;
            set => SetProperty(ref _booking, value);
        }

        /// <summary>
        /// The booked item (a service or a promotion) that the page shows.
        /// </summary>
        public IBookable Service
        {
            get => _service;
            set => SetProperty(ref _service, value);
        }

        public FormattedString FormattedPrice
        {
            get => _formattedPrice;
            set => SetProperty(ref _formattedPrice, value);
        }

        public FormattedString FormattedPoints
        {
            get => _formattedPoints;
            set => SetProperty(ref _formattedPoints, value);
        }

        /// <summary>
        /// A new Command is built on every read of this property. The handler sends whatever
        /// Service holds at tap time, which stays null until InitializeAsync has set it.
        /// </summary>
        public ICommand RequestBookingCommand => new Command(OnRequestBookingCommand);

        private async void OnRequestBookingCommand()
        {
            await NavigationService.NavigateModalAsync<RequestBookingViewModel, IBookable>(Service, AppModule);
        }

        public override async Task InitializeAsync(Booking parameter)
        {
            IsBusy = true;
            // The summary's title fills the page while the fetch runs, and the fetched booking's
            // title replaces it once the call returns.
            Title = parameter.Title;
            try
            {
                Booking = await BelroVio.Sdk.ApiClient.Modules.Bookings.GetBookingAsync(Variables.SelectedStore, parameter.Id);
            }
            finally
            {
                IsBusy = false;
            }
            Title = Booking.Title;
            // A single Bookable takes precedence. Otherwise the first entry of Bookables is used,
            // and Service ends up null when both are missing or the list is empty.
            Service = Booking.Bookable ?? Booking.Bookables?.FirstOrDefault();
            // Priced and pointed as the service and promotion pages do.
            var service = Service as Sdk.Models.Modules.Services.Service;
            var promotion = Service as Promotion;
            // A service with an undefined price shows "A Richiesta". Otherwise it shows its Price
            // as currency with two decimals (12.5 shows as 12.50 in the current culture's format),
            // or "Gratis" when it has no price. A promotion shows its Price only when HavePrice is
            // set. Any other case, including a null Service, shows "Gratis".
            FormattedPrice = new FormattedString
            {
                Spans = {
                    new Span{ Text = "Prezzo: " },
                    new Span{ Text = service != null ? (service.HaveUndefinedPrice? "A Richiesta" :
                                                        service.HavePrice? service.Price.Value.ToString("C2") : "Gratis") :
                                     promotion != null && promotion.HavePrice? promotion.Price.ToString("C2") : "Gratis",
                              FontAttributes = FontAttributes.Bold }
                }
            };
            // Points fall back from the service to the promotion and then to 0. For example, a
            // promotion with 30 points shows "Punti: 30", and a null Service shows "Punti: 0".
            FormattedPoints = new FormattedString
            {
                Spans = {
                    new Span{ Text = "Punti: " },
                    new Span{ Text = (service?.Points ?? promotion?.Points ?? 0).ToString(), FontAttributes = FontAttributes.Bold }
                }
            };
        }
    }
}
