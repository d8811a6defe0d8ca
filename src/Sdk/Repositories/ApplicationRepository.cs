using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models.App;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories
{
    /// <summary>
    /// Repository for the application itself: name, logo, styles, privacy texts and stores.
    /// </summary>
    public class ApplicationRepository : BaseRepository
    {
        /// <summary>
        /// The token is sent when set, but the application is public, so it is not needed.
        /// </summary>
        public System.Threading.Tasks.Task<Application> GetItemAsync(string appId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + appId, GenericMethod.GET);
            return Execute<Application>(request);
        }
    }
}
