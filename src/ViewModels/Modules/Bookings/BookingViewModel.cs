using System.Threading.Tasks;
using BelroVio.Sdk.Models.Modules.Bookings;
using BelroVio.ViewModels.Base;

namespace BelroVio.ViewModels.Modules.Bookings
{
    /// <summary>
    /// Shows one booking, reloading it by Id for the full details.
    /// </summary>
    public class BookingViewModel : ViewModelBase<Booking>, IThemedViewModel
    {
        private Booking _booking;

        public Booking Booking
        {
            get => _booking;
            set => SetProperty(ref _booking, value);
        }


        public override async Task InitializeAsync(Booking parameter)
        {
            IsBusy = true;
            // Passed title first, replaced by the loaded booking's title.
            Title = parameter.Title;
            Booking = await BelroVio.Sdk.ApiClient.Modules.Bookings.GetBookingAsync(Variables.SelectedStore, parameter.Id);
            Title = Booking.Title;
            IsBusy = false;
        }
    }
}
