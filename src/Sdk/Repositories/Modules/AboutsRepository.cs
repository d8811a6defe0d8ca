using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.Abouts;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    /// <summary>
    /// Repository for the store's "about us" page, read from the "aboutus" path.
    /// </summary>
    public class AboutsRepository : BaseRepository
    {
        /// <summary>
        /// The page comes back in the wrapper's Item, not in Items.
        /// </summary>
        public System.Threading.Tasks.Task<ApiWrapper<About>> GetAboutsAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/aboutus", GenericMethod.GET);
            return Execute<ApiWrapper<About>>(request);
        }
    }
}
