/*
 * Fetches a store's gallery images with a single GET whose path joins the store's ApplicationId
 * and Id, for example "applications/a1/stores/s2/gallery", typed as a wrapped list of Image.
 */
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    public class GalleryRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ApiWrapper<Image>> GetGalleryAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/gallery", GenericMethod.GET);
            return Execute<ApiWrapper<Image>>(request);
        }
    }
}
