/*
 * Modal form for requesting a booking of one bookable item. InitializeAsync stores the item, sets
 * the intro text and pre-fills the date and time with the current moment. SendBookingCommand
 * validates the form, merges date and time into one DateTime, and posts the request for the
 * selected store. On success a toast is shown and the modal closes. An API error becomes an alert,
 * and the form stays open with its input.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk.Exceptions;
using BelroVio.Sdk.Exceptions.Response;
using BelroVio.Sdk.Models.Interfaces;
using BelroVio.Sdk.Models.Modules.Bookings;
using BelroVio.Validations;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Bookings
{
    public class RequestBookingViewModel : ViewModelBase<IBookable>, IThemedViewModel
    {
        string _description;
        private IBookable _bookable;
        private ValidatableObject<string> _message;
        private ValidatableObject<DateTime> _dateFrom;
        private ValidatableObject<TimeSpan> _timeFrom;

        public RequestBookingViewModel()
        {
            // Every login change re-runs InitializeAsync with the current Bookable, so it and the
            // message are kept.
            MessagingCenter.Subscribe<string>(this, MessengerKeys.LoggedChanged, OnLoggedChanged);

            // The three wrappers must exist before AddValidations attaches rules to them.
            _message = new ValidatableObject<string>();
            _dateFrom = new ValidatableObject<DateTime>();
            _timeFrom = new ValidatableObject<TimeSpan>();
            AddValidations();
        }

        public ICommand SendBookingCommand =>
            new Command(OnSendBookingCommand);

        async void OnSendBookingCommand()
        {
            IsBusy = true;
            
            // Validate checks only the message, so DateRule and TimeRule do not stop a request
            // from being sent here.
            if (Validate())
            {
                // Seconds are forced to 0 and smaller parts are dropped. For example, a picked
                // time of 09:30:45 becomes 09:30:00 on the picked day.
                var dateFrom = new DateTime(
                    DateFrom.Value.Year,
                    DateFrom.Value.Month,
                    DateFrom.Value.Day,
                    TimeFrom.Value.Hours,
                    TimeFrom.Value.Minutes,
                    0
                );
                
                var bookingRequest = new Booking();
                bookingRequest.Message = Message.Value;
                // This is the item stored by InitializeAsync, which also runs again after a login
                // change.
                bookingRequest.Bookable = Bookable;
                bookingRequest.From = dateFrom;

                try
                {
                    await Sdk.ApiClient.Modules.Bookings.PostBookingAsync(Variables.SelectedStore, bookingRequest);
                    DialogService.ShowToast("Prenotazione effettuata con successo", 5000);
                    await NavigationService.NavigateModalBackAsync();
                }
                catch (UnauthorizedException ex)
                {
                    await DialogService.ShowAlertAsync("Devi essere loggato per poter prenotare un servizio", "Errore", "Ok");
                }
                catch (UnprocessableException ex)
                {
                    // The server's validation errors are shown as the text that GetErrors returns.
                    await DialogService.ShowAlertAsync(ex.GetErrors(), "Errore", "Ok"); 
                }
                catch (ApiException ex)
                {
                    // Any other ApiException gets a generic alert. Exceptions of other types are
                    // not caught here.
                    await DialogService.ShowAlertAsync("Errore generico", "Errore", "Ok");
                }

            }

            // This is also reached when validation fails, so the busy flag clears on every handled
            // path.
            IsBusy = false;
        }

        private async void OnLoggedChanged(string obj)
        {
            await InitializeAsync(Bookable);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }
        
        public IBookable Bookable
        {
            get => _bookable;
            set => SetProperty(ref _bookable, value);
        }

        public ValidatableObject<string> Message
        {
            get => _message;
            set => SetProperty(ref _message, value);
        }

        public ValidatableObject<DateTime> DateFrom
        {
            get => _dateFrom;
            set => SetProperty(ref _dateFrom, value);
        }

        public ValidatableObject<TimeSpan> TimeFrom
        {
            get => _timeFrom;
            set => SetProperty(ref _timeFrom, value);
        }

        public override Task InitializeAsync(IBookable parameter)
        {
            // The user counts as logged in whenever a User is stored in Variables.
            IsLogged = Variables.User != null;
            Bookable = parameter;
            Description =
                "Prenota compilando i dati sottostanti, riceverai una notifica al momento dell'accettazione della prenotazione";
            // Both fields start from the current moment. A time of 16:05:22 goes into TimeFrom as
            // is and is cut down to 16:05 when the request is sent.
            DateFrom.Value = DateTime.Now;
            TimeFrom.Value = DateFrom.Value.TimeOfDay;
            return Task.CompletedTask;
        }

        private void AddValidations()
        {
            _message.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = "Inserisci il messaggio"
            });

            _dateFrom.Validations.Add(new DateRule());
            
            _timeFrom.Validations.Add(new TimeRule());
        }

        /// <summary>
        /// Only the message rule decides whether the form can be sent.
        /// </summary>
        private bool Validate()
        {
            return _message.Validate();
        }
    }
}
