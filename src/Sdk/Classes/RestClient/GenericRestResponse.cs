/*
 * Client-neutral result of a call, filled by either REST client; HttpRestClient always sets
 * StatusDescription to an empty string.
 */
using System.Net;
using RestSharp;

namespace BelroVio.Sdk.Classes.RestClient
{
    public class GenericRestResponse
    {
        public bool IsSuccessful { get; set; }
        public string Content { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public string StatusDescription { get; set; }
    }
}
