using System;
using System.Collections.Generic;
using System.Windows.Input;
using BelroVio.Sdk.Models.Modules.Events;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Events
{
    /// <summary>
    /// Lists the events of the selected store and opens EventViewModel for the tapped event.
    /// InitializeAsync sets the theme, description and event list from one response. Unlike the
    /// other list pages, it neither listens for login changes nor catches errors, so a failed call
    /// leaves InitializeAsync as an exception after IsBusy is cleared.
    /// </summary>
    public class EventsViewModel : ViewModelBase, IThemedViewModel
    {
        string _description;
        List<Event> _events;

        public ICommand TapEventCommand =>
            new Command(OnTapEventCommand);

        async void OnTapEventCommand(object obj)
        {
            // The cast runs before the try block, so a tapped object that is not an Event throws
            // there and is not logged.
            var item = (Event) obj;
            
            try
            {
                // Only the tapped summary is passed on, and EventViewModel fetches the full event
                // itself.
                await NavigationService.NavigateToAsync<EventViewModel, Event>(item, AppModule);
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

        public List<Event> Events
        {
            get => _events;
            set => SetProperty(ref _events, value);
        }

        public override async System.Threading.Tasks.Task InitializeAsync()
        {
            IsBusy = true;
            try
            {
                var response = await BelroVio.Sdk.ApiClient.Modules.Events.GetEventsAsync(Variables.SelectedStore);
                SetTheme(response.Theme);
                Description = response.Description;
                Events = response.Items;
            }
            finally
            {
                // IsBusy is cleared whether the load succeeds or throws, and an exception still
                // reaches the caller.
                IsBusy = false;
            }
        }
    }
}
