/*
 * Holds one card's history and balance for the card page. A null card, or a card without History,
 * gives an empty list and OwnCard set to false. A card with History sets OwnCard to true.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BelroVio.Sdk.Models.Modules.Cards;
using BelroVio.ViewModels.Base;

namespace BelroVio.ViewModels.Modules.Cards
{
    public class HistoryViewModel : ViewModelBase<Card>, IThemedViewModel
    {
        private List<HistoryItem> _history;
        private string _balance;
        private bool _ownCard;

        public List<HistoryItem> History
        {
            get => _history;
            set => SetProperty(ref _history, value);
        }

        public string Balance
        {
            get => _balance;
            set => SetProperty(ref _balance, value);
        }

        public bool OwnCard
        {
            get => _ownCard;
            set => SetProperty(ref _ownCard, value);
        }

        public override Task InitializeAsync(Card card)
        {
            // OwnCard starts as true and is turned off only in the no-history branch below.
            OwnCard = true;
            
            if (card?.History == null)
            {
                History = new List<HistoryItem>();
                OwnCard = false;
            }
            else
            {
                History = card.History;
            }

            
            
            // The balance string is passed through as is. It is null when no card was given.
            Balance = card?.Balance;
            return Task.CompletedTask;
        }
    }
}
