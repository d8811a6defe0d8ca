/*
 * Holds the rewards of a card type exactly as handed in. CardViewModel calls InitializeAsync with
 * the fetched rewards, and nothing is loaded from here.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BelroVio.Sdk.Models.Modules.Cards;
using BelroVio.ViewModels.Base;

namespace BelroVio.ViewModels.Modules.Cards
{
    public class PrizesViewModel : ViewModelBase<List<Reward>>, IThemedViewModel
    {
        private List<Reward> _rewards;

        public List<Reward> Rewards
        {
            get => _rewards;
            set => SetProperty(ref _rewards, value);
        }

        public override Task InitializeAsync(List<Reward> rewards)
        {
            Rewards = rewards;
            return Task.CompletedTask;
        }
    }
}
