using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.Contacts;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    /// <summary>
    /// Repository for the store's contacts page: locations, contacts and opening hours.
    /// </summary>
    public class ContactsRepository : BaseRepository
    {
        /// <summary>
        /// The places come back in the wrapper's Item, not in Items.
        /// </summary>
        public System.Threading.Tasks.Task<ApiWrapper<Places>> GetContactsAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/contacts", GenericMethod.GET);
            return Execute<ApiWrapper<Places>>(request);
        }
    }
}
