/*
 * Reads a store's posts, either all of them as a wrapped list or one post selected by id, both
 * through GET requests on paths built from the store's ApplicationId and Id.
 */
using BelroVio.Sdk.Classes.RestClient;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Models;
using BelroVio.Sdk.Models.Base;
using BelroVio.Sdk.Models.Modules.Posts;
using BelroVio.Sdk.Repositories.Base;

namespace BelroVio.Sdk.Repositories.Modules
{
    public class PostsRepository : BaseRepository
    {
        public System.Threading.Tasks.Task<ApiWrapper<Post>> GetPostsAsync(Store store)
        {
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/posts", GenericMethod.GET);
            return Execute<ApiWrapper<Post>>(request);
        }

        public System.Threading.Tasks.Task<Post> GetPostAsync(Store store, string postId)
        {
            // A null store throws NullReferenceException here before any request is built, as it
            // does in every method of these repositories.
            GenericRestRequest request = new GenericRestRequest("applications/" + store.ApplicationId + "/stores/" + store.Id + "/posts/" + postId, GenericMethod.GET);
            return Execute<Post>(request);
        }
    }
}
