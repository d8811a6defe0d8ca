/*
 * Detail page for one card type, split into a prize list and a card history. The constructor
 * resolves both child view models from the Locator. InitializeAsync fetches the full card type for
 * the selected store, sets the title, then hands the Rewards and the Card to the two children in
 * that order.
 */
using System.Threading.Tasks;
using BelroVio.Sdk.Models.Modules.Cards;
using BelroVio.ViewModels.Base;

namespace BelroVio.ViewModels.Modules.Cards
{
    public class CardViewModel : ViewModelBase<CardType>, IThemedViewModel
    {
        private PrizesViewModel _prizesViewModel;
        private HistoryViewModel _historyViewModel;

        public CardViewModel()
        {
            _prizesViewModel = Locator.Instance.Resolve<PrizesViewModel>();
            _historyViewModel = Locator.Instance.Resolve<HistoryViewModel>();
        }

        /// <summary>
        /// The children are initialized only after the fetch succeeds. A failed fetch leaves
        /// InitializeAsync as an exception, and both children keep their previous content.
        /// </summary>
        public override async Task InitializeAsync(CardType cardType)
        {
            var fullCardType = await BelroVio.Sdk.ApiClient.Modules.Cards.GetCardTypeAsync(Variables.SelectedStore, cardType);
            Title = fullCardType.Title;
            await PrizesViewModel.InitializeAsync(fullCardType.Rewards);
            await HistoryViewModel.InitializeAsync(fullCardType.Card);
        }

        public PrizesViewModel PrizesViewModel
        {
            get => _prizesViewModel;
            set => SetProperty(ref _prizesViewModel, value);
        }

        public HistoryViewModel HistoryViewModel
        {
            get => _historyViewModel;
            set => SetProperty(ref _historyViewModel, value);
        }
    }
}
