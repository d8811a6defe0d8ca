/*
 * Reads a store's offers: one GET returns the whole list as an ApiWrapper of Offer, and another
 * returns a single offer whose id is appended to that list path.
 */
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.Offers;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    public class OffersRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ApiWrapper<Offer>> GetOffersAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/offers", GenericMethod.GET);
            return Execute<ApiWrapper<Offer>>(request);
        }

        public System.Threading.Tasks.Task<Offer> GetOfferAsync(Store store, string offerId)
        {
            // The id is concatenated as given, so offerId "o9" with ApplicationId "a1" and Id "s2"
            // requests "applications/a1/stores/s2/offers/o9".
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/offers/" + offerId, GenericMethod.GET);
            return Execute<Offer>(request);
        }
    }
}
