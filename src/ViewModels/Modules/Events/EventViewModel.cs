using System;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk.Models.Modules.Events;
using BelroVio.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Events
{
    /// <summary>
    /// Detail page for one event. InitializeAsync fetches the full event for the selected store,
    /// replaces the provisional title and records whether a user is stored. ShareCommand shares the
    /// event's title, subtitle and largest image link. RequestSubscribeCommand subscribes or
    /// unsubscribes depending on the event's current state. TestoPulsante is exposed for binding
    /// but is not set anywhere in this class.
    /// </summary>
    public class EventViewModel : ViewModelBase<Event>, IThemedViewModel
    {
        Event _event;
        string _testoPulsante;

        public Event Event
        {
            get => _event;
            set => SetProperty(ref _event, value);
        }

        public string TestoPulsante
        {
            get => _testoPulsante;
            set => SetProperty(ref _testoPulsante, value);
        }

        public ICommand RequestSubscribeCommand =>
          new Command(OnRequestSubscribeCommand);

        public ICommand ShareCommand =>
          new Command(OnShareCommand);

        private async void OnShareCommand()
        {
            // The share request reads Event.Image.ExtraLarge, so Event and its Image must be
            // loaded before this runs.
            await Share.RequestAsync(new ShareTextRequest
            {
                Text = Event.Title,
                Title = Event.Title,
                Subject = Event.Subtitle,
                Uri = Event.Image.ExtraLarge
            });
        }
        
        private async void OnRequestSubscribeCommand()
        {
            // Subscribed picks which call to make, and the event returned replaces Event, so the
            // next tap toggles the other way; a failed call keeps Event and shows an alert.
            try
            {
                if (Event.Subscribed)
                {
                    Event = await BelroVio.Sdk.ApiClient.Modules.Events.UnsubscribeAsync(Variables.SelectedStore, Event.Id);
                    DialogService.ShowToast( "Disiscritto con successo", 5000);
                }

                else
                {
                    Event = await BelroVio.Sdk.ApiClient.Modules.Events.SubscribeAsync(Variables.SelectedStore, Event.Id);
                    DialogService.ShowToast( "Iscritto con successo", 5000);
                }
            }
            catch (Exception)
            {
                await DialogService.ShowAlertAsync("Errore generico", "Errore", "Ok");
            }
        }

        public override async Task InitializeAsync(Event evento)
        {
            IsBusy = true;
            // The summary's title shows while the fetch runs, and the fetched event's title
            // replaces it afterwards.
            Title = evento.Title;
            Event = await BelroVio.Sdk.ApiClient.Modules.Events.GetEventAsync(Variables.SelectedStore, evento.Id);
            Title = Event.Title;
            // IsLogged is true whenever a User is stored in Variables.
            IsLogged = Variables.User != null;
            IsBusy = false;
        }
    }
}
