/*
 * Reads a store's services at three levels: all categories, the services in one category, and a
 * single service. Categories live under "cat_services", while a single service is addressed
 * directly under "services", so the two path segments differ.
 */
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.Services;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    public class ServicesRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ServiceCategoriesWrapper> GetServiceCategoriesAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/cat_services", GenericMethod.GET);
            return Execute<ServiceCategoriesWrapper>(request);
        }

        /// <summary>
        /// Despite its name, this reads "cat_services/{id}" and yields a wrapped list of Service
        /// rather than a category object.
        /// </summary>
        public System.Threading.Tasks.Task<ApiWrapper<Service>> GetServiceCategoryAsync(Store store, string serviceCategoryId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/cat_services/" + serviceCategoryId, GenericMethod.GET);
            return Execute<ApiWrapper<Service>>(request);
        }

        public System.Threading.Tasks.Task<Service> GetServiceAsync(Store store, string serviceId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/services/" + serviceId, GenericMethod.GET);
            return Execute<Service>(request);
        }
    }
}
