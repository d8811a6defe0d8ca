/*
 * Lists the card types of the selected store and opens CardViewModel for the tapped type. The
 * constructor subscribes to the login-changed message, so a login or logout reloads the list.
 * InitializeAsync sets the theme, description and card list from one response. On any failure it
 * shows a generic alert and keeps the values from the previous load.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using BelroVio.Sdk.Models.Modules.Cards;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Cards
{
    public class CardsViewModel : ViewModelBase, IThemedViewModel
    {
        string _description;
        List<CardType> _cards;
        
        public CardsViewModel()
        {
            // Each login-changed message calls InitializeAsync again with no arguments.
            MessagingCenter.Subscribe<string>(this, MessengerKeys.LoggedChanged, OnLoggedChanged);
        }

        private async void OnLoggedChanged(string obj)
        {
            await InitializeAsync();
        }

        public ICommand TapCardCommand =>
            new Command(OnTapCardCommand);

        async void OnTapCardCommand(object obj)
        {
            // The cast runs before the try block, so a tapped object that is not a CardType throws
            // there and is not logged.
            var item = (CardType) obj;
            
            try
            {
                // The tapped summary is passed on, and CardViewModel fetches the full card type
                // itself.
                await NavigationService.NavigateToAsync<CardViewModel, CardType>(item, AppModule);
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

        public List<CardType> Cards
        {
            get => _cards;
            set => SetProperty(ref _cards, value);
        }

        public override async System.Threading.Tasks.Task InitializeAsync()
        {
            IsBusy = true;
            try
            {
                var response = await BelroVio.Sdk.ApiClient.Modules.Cards.GetCardTypesAsync(Variables.SelectedStore);
                SetTheme(response.Theme);
                Description = response.Description;
                Cards = response.Items;
            }
            catch (Exception)
            {
                // A failed call keeps the current list and shows an alert.
                await DialogService.ShowAlertAsync("Errore generico", "Errore", "Ok");
            }
            // IsBusy is cleared after either outcome, since the catch takes every exception from
            // the load.
            IsBusy = false;
        }
    }
}
