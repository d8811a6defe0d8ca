/*
 * Shows one promotion with formatted prices and points, lets the user share it, and opens a modal
 * booking request for it. InitializeAsync fetches the promotion by Id and writes any failure to
 * the console. If no promotion is available it clears busy and stops; otherwise it builds three
 * FormattedStrings for binding. The booking command hands the promotion to RequestBookingViewModel
 * as an IBookable.
 */
using BelroVio.Sdk;
using BelroVio.Sdk.Models.Modules.Promotions;
using BelroVio.ViewModels.Base;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace BelroVio.ViewModels.Modules.Promotions
{
    public class PromotionViewModel : ViewModelBase<Promotion>, IThemedViewModel
    {
        private Promotion _promotion;

        public ICommand RequestBookingCommand => new Command(OnRequestBookingCommand);

        private async void OnRequestBookingCommand()
        {
            // Promotion is passed as an IBookable, so the booking page works only through that
            // interface.
            await NavigationService.NavigateModalAsync<Bookings.RequestBookingViewModel, Sdk.Models.Interfaces.IBookable>(Promotion, AppModule);
        }

        public ICommand ShareCommand => new Command(OnShareCommand);

        private async void OnShareCommand()
        {
            // Nothing to share until the promotion has loaded.
            if (Promotion == null) return;
            await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareTextRequest 
            {
                Text = Promotion.Title,
                Title = Promotion.Title,
                Subject = Promotion.Subtitle,
                Uri = Promotion.Image.ExtraLarge
            });
        }

        public PromotionViewModel()
        {
            Title = "Promozione";
        }

        public Promotion Promotion
        {
            get => _promotion;
            set => SetProperty(ref _promotion, value);
        }

        /// <summary>
        /// All three formatted fields start as empty FormattedStrings, so bindings have a value
        /// before the load and after a failed one.
        /// </summary>
        private FormattedString _formattedPoints = new FormattedString();

        public FormattedString FormattedPrice
        {
            get => _formattedPrice;
            set => SetProperty(ref _formattedPrice, value);
        }

        private FormattedString _formattedPrice = new FormattedString();

        public FormattedString FormattedPriceOld
        {
            get => _formattedPriceOld;
            set => SetProperty(ref _formattedPriceOld, value);
        }

        private FormattedString _formattedPriceOld = new FormattedString();

        public FormattedString FormattedPoints
        {
            get => _formattedPoints;
            set => SetProperty(ref _formattedPoints, value);
        }

        public override async Task InitializeAsync(Promotion parameter)
        {
            IsBusy = true;
            Title = parameter.Title;
            try
            {
                Promotion = await ApiClient.Modules.Promotions.GetPromotionAsync(Variables.SelectedStore, parameter.Id);
                // If the fetch throws, this line is skipped and the title stays the one passed in.
                Title = Promotion.Title;
            }
            catch (Exception e)
            {
                // Every exception is caught and only logged; Promotion keeps its previous value,
                // null on a first load, and is checked below.
                System.Console.WriteLine(e);
            }
            // Without a promotion the formatted strings would be built from a null, so the method
            // stops here with busy cleared.
            if (Promotion == null)
            {
                IsBusy = false;
                return;
            }
            // HavePrice picks Price in "C2" currency format, else "Gratis"; for example a Price of
            // 12.5 shows as 12.50 with the current culture's currency symbol, in bold.
            FormattedPrice = new FormattedString
            {
                Spans = {
                    new Span{ Text = Promotion.HavePrice? Promotion.Price.ToString("C2") :
                                     "Gratis",
                              FontAttributes = FontAttributes.Bold }
                }
            };
            // The same rule applied to PriceOld, guarded by HavePriceOld.
            FormattedPriceOld = new FormattedString
            {
                Spans = {
                    new Span{ Text = Promotion.HavePriceOld? Promotion.PriceOld.ToString("C2") :
                                     "Gratis",
                              FontAttributes = FontAttributes.Bold }
                }
            };
            // A plain label span followed by a bold number; 150 points renders as "Punti: " plus a
            // bold "150".
            FormattedPoints = new FormattedString
            {
                Spans = {
                    new Span{ Text = "Punti: " },
                    new Span{ Text = Promotion.Points.ToString(), FontAttributes = FontAttributes.Bold }
                }
            };
            IsBusy = false;
        }
    }
}
