/*
 * Lists the selected store's promotions and opens PromotionViewModel for a tapped one.
 * InitializeAsync loads the theme, description and promotions in one call, clearing IsBusy in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BelroVio.Sdk;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Modules.Promotions;
using BelroVio.ViewModels.Base;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Promotions
{
    public class PromotionsViewModel : ViewModelBase, IThemedViewModel
    {
        private string _description;

        private List<Promotion> _promotions;

        public ICommand TapPromotionCommand => new Command(OnTapPromotionCommand);

        private async void OnTapPromotionCommand(object obj)
        {
            // The tapped Promotion becomes the detail page's parameter; that page reads its Id to
            // fetch and its Title for the interim header.
            var promozione = (Promotion)obj;
            try
            {
                await NavigationService.NavigateToAsync<PromotionViewModel, Promotion>(promozione, AppModule);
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

        public List<Promotion> Promotions
        {
            get => _promotions;
            set => SetProperty(ref _promotions, value);
        }

        public override async Task InitializeAsync()
        {
            IsBusy = true;
            try
            {
                // If this call throws, IsBusy is still cleared, the exception leaves the method,
                // and Description and Promotions keep their previous values.
                var content = await ApiClient.Modules.Promotions.GetPromotionsAsync(Variables.SelectedStore);
                SetTheme(content.Theme);
                this.Description = content.Description;
                this.Promotions = content.Items;
            }
            finally
            {
                IsBusy = false;
            }
        }

        public PromotionsViewModel()
        {
        }
    }
}
