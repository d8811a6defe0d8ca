/*
 * Model for a card holding a Balance, kept as a string rather than a number, and a list of
 * HistoryItem entries recording its movements.
 */
using System.Collections.Generic;
using BelroVio.Sdk.Models.Base;
using Xamarin.Forms;

namespace BelroVio.Sdk.Models.Modules.Cards
{
    public class Card : BaseModel
    {
        #region Properties

        private string _balance;

        private List<HistoryItem> _history;

        public string Balance
        {
            get => _balance;
            set => SetProperty(ref _balance, value, nameof(Balance));
        }

        public List<HistoryItem> History
        {
            get => _history;
            set => SetProperty(ref _history, value, nameof(History));
        }
        #endregion
    }
}
