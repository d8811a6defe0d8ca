/*
 * Subclass of RestSharp's RestRequest whose every constructor mirrors a base constructor and then
 * installs NewtonsoftJsonSerializer. JSON bodies added to these requests therefore follow
 * SdkJsonSerializerSettings.
 */
using RestSharp;
using System;

namespace BelroVio.Sdk.Classes
{
    public class RestRequest : global::RestSharp.RestRequest
    {
        public RestRequest() : base()
        {
            IntializeJsonSerializer();
        }

        public RestRequest(Method method) : base(method)
        {
            IntializeJsonSerializer();
        }

        public RestRequest(string resource) : base(resource)
        {
            IntializeJsonSerializer();
        }

        public RestRequest(string resource, Method method) : base(resource, method)
        {
            IntializeJsonSerializer();
        }

        public RestRequest(Uri resource) : base(resource)
        {
            IntializeJsonSerializer();
        }

        public RestRequest(Uri resource, Method method) : base(resource, method)
        {
            IntializeJsonSerializer();
        }

        /// <summary>
        /// Called last in each constructor, after the base constructor has run, so its serializer
        /// is the one that stays.
        /// </summary>
        protected void IntializeJsonSerializer()
        {
            JsonSerializer = new NewtonsoftJsonSerializer();
        }
    }
}
