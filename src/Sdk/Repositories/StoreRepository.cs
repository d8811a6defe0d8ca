using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories
{
    /// <summary>
    /// Repository for a single store of an application, read from the same "stores" path that
    /// prefixes every module call.
    /// </summary>
    public class StoreRepository : BaseRepository
    {
        /// <summary>
        /// Returns the full store, with its modules and dashboard settings, unlike the light
        /// entries of Application.Stores.
        /// </summary>
        public System.Threading.Tasks.Task<Store> GetItemAsync(string appId, string storeId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + appId + "/stores/" + storeId, GenericMethod.GET);
            return Execute<Store>(request);
        }
    }
}
