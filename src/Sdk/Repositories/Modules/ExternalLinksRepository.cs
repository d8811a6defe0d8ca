/*
 * Reads a store's external links with one GET on a path built from the store's ApplicationId and
 * Id, passing the request to the inherited Execute typed as a wrapped list of ExternalLink.
 */
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.ExternalLinks;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    public class ExternalLinksRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ApiWrapper<ExternalLink>> GetExternalLinksAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/externalLinks", GenericMethod.GET);
            return Execute<ApiWrapper<ExternalLink>>(request);
        }
    }
}
