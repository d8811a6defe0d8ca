using System.Collections.Generic;
using System.Linq;
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories
{
    /// <summary>
    /// Repository for the app user: login, registration, logout and the current user. Login and
    /// registration never send the token; the user they return carries a new one in
    /// Device.JwtToken.
    /// </summary>
    public class UserRepository : BaseRepository
    {
        /// <summary>
        /// Wrong credentials come back as UnauthorizedException.
        /// </summary>
        public System.Threading.Tasks.Task<User> LogInAsync(string appId, string email, string password, UserDevice device)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + appId + "/login", GenericMethod.POST);
            IDictionary<string, object> body = new Dictionary<string, object>()
            {
                { "email", email },
                { "password", password },
                { "device", device }
            };
            return Execute<User>(request, body, useToken: false);
        }

        /// <summary>
        /// Each privacy is sent as its id and the user's choice only. Validation errors come back
        /// as UnprocessableException.
        /// </summary>
        public System.Threading.Tasks.Task<User> SignUpAsync(string appId, string email, string password, UserDevice device, UserProfile profile, List<Privacy> privacies)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + appId + "/register", GenericMethod.POST);
            IDictionary<string, object> body = new Dictionary<string, object>()
            {
                { "email", email },
                { "password", password },
                { "device", device },
                { "profile", profile },
                { "privacies", privacies.Select(p => new Dictionary<string, object>() { { "id", p.Id }, { "value", p.Value } })
                    .ToList() }
            };
            return Execute<User>(request, body, useToken: false);
        }

        /// <summary>
        /// Sends the current token so the backend can drop it; any data in the response is
        /// ignored.
        /// </summary>
        public System.Threading.Tasks.Task LogOutAsync(string appId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + appId + "/logout", GenericMethod.POST);
            return Execute<object>(request);
        }

        /// <summary>
        /// Not async on purpose: Execute throws before returning, so a caller reading Result gets
        /// UnauthorizedException itself rather than an AggregateException.
        /// </summary>
        public System.Threading.Tasks.Task<User> GetUserAsync(string appId)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + appId + "/user", GenericMethod.GET);
            return Execute<User>(request);
        }
    }
}
