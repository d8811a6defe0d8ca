/*
 * Lists the selected store's offers and opens OfferViewModel for a tapped one. InitializeAsync
 * sets the theme, description and list in a single fetch.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Modules.Offers;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Offers
{
    public class OffersViewModel : ViewModelBase, IThemedViewModel
    {
        private string _description;

        private List<Offer> _offers;

        public ICommand TapOfferCommand => new Command(OnTapOfferCommand);

        private async void OnTapOfferCommand(object obj)
        {
            // The tapped Offer is passed as the detail page's parameter; that page uses its Id to
            // fetch and its Title as the interim header.
            var offer = (Offer)obj;
            try
            {
                await NavigationService.NavigateToAsync<OfferViewModel, Offer>(offer, AppModule);
            }
            catch (Exception e)
            {
                // Navigation errors are only written to the console.
                Console.Write(e);
            }
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public List<Offer> Offers
        {
            get => _offers;
            set => SetProperty(ref _offers, value);
        }

        public override async Task InitializeAsync()
        {
            IsBusy = true;
            try
            {
                // If this call throws, the finally block clears IsBusy, the exception still leaves
                // the method, and Description and Offers keep their previous values.
                var content = await ApiClient.Modules.Offers.GetOffersAsync(Variables.SelectedStore);
                SetTheme(content.Theme);
                this.Description = content.Description;
                this.Offers = content.Items;
            }
            finally
            {
                IsBusy = false;
            }
        }


        public OffersViewModel()
        {
        }
    }
}
