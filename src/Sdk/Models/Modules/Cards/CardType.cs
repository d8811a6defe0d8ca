/*
 * Describes a kind of card: its Title, the OwnedByApp string, an associated Card instance and the
 * list of Reward objects tied to it.
 */
using System.Collections.Generic;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models.Modules.Cards
{
    public class CardType : BaseModel
    {
        #region Properties

        private string _title;
        private string _ownedByApp;
        private Card _card;
        private List<Reward> _rewards;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value, nameof(Title));
        }

        public string OwnedByApp
        {
            get => _ownedByApp;
            set => SetProperty(ref _ownedByApp, value, nameof(OwnedByApp));
        }

        public Card Card
        {
            get { return _card; }
            // No name is passed, so CallerMemberName supplies "Card" as the notified property
            // name.
            set { SetProperty(ref _card, value); }
        }

        public List<Reward> Rewards
        {
            get => _rewards;
            set => SetProperty(ref _rewards, value, nameof(Rewards));
        }
        #endregion
    }
}
