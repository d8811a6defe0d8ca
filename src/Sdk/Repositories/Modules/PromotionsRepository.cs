/*
 * Reads a store's promotions: a GET on the promotions path returns them as a wrapped list, and a
 * GET on that path plus a promotion id returns one Promotion.
 */
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.Promotions;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    public class PromotionsRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ApiWrapper<Promotion>> GetPromotionsAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/promotions", GenericMethod.GET);
            return Execute<ApiWrapper<Promotion>>(request);
        }

        public System.Threading.Tasks.Task<Promotion> GetPromotionAsync(Store store, string promotionId)
        {
            // This shares the list method's path prefix, so a change to how store paths are built
            // has to be made in both methods.
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/promotions/" + promotionId, GenericMethod.GET);
            return Execute<Promotion>(request);
        }
    }
}
