using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.Cards;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    /// <summary>
    /// Repository for loyalty cards. Both calls send the token when it is set, so the card types
    /// carry the user's own card when logged in.
    /// </summary>
    public class CardsRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ApiWrapper<CardType>> GetCardTypesAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/cards", GenericMethod.GET);
            return Execute<ApiWrapper<CardType>>(request);
        }

        /// <summary>
        /// Takes the card type itself rather than an id, and reloads it by its Id with rewards and
        /// the user's card.
        /// </summary>
        public System.Threading.Tasks.Task<CardType> GetCardTypeAsync(Store store, CardType cardType)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/cards/" + cardType.Id, GenericMethod.GET);
            return Execute<CardType>(request);
        }
    }
}
