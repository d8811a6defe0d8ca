/*
 * Implements the SDK REST client on top of HttpClient. A long-lived template client holds the
 * headers added through AddHeader. Each Execute copies them into a fresh HttpClient and adds the
 * request's own headers. It then appends the other parameters as a query string to the base URL
 * plus the request path, serializes any body to JSON with the SDK settings, and sends
 * synchronously by blocking on the task. The reply is mapped into a GenericRestResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Classes.RestClient.Interfaces;
using AuthenticationHeaderValue = System.Net.Http.Headers.AuthenticationHeaderValue;
using Method = RestSharp.Method;

namespace BelroVio.Sdk.Classes.RestClient
{
    public class HttpRestClient : GenericRestClient, IMyRestClient
    {
        /// <summary>
        /// Template only: it never sends anything; its DefaultRequestHeaders hold the headers
        /// shared by every Execute.
        /// </summary>
        private readonly HttpClient _client;
        private readonly string _baseUrl;

        /// <summary>
        /// The base constructor ignores url, so this class keeps its own text copy for building
        /// addresses.
        /// </summary>
        public HttpRestClient(Uri url) : base(url)
        {
            _baseUrl = url.ToString();
            _client = new HttpClient();
        }

        public void AddHeader(GenericRestParameter genericRestParameter)
        {
            try
            {
                // Any exception from the string cast or from Add is swallowed, so a header that
                // cannot be added is dropped without notice.
                _client.DefaultRequestHeaders.Add(genericRestParameter.Key, (string)genericRestParameter.Value);
            }
            catch (Exception e)
            {
                //Ignore on duplicated header
            }
        }

        public GenericRestResponse Execute(GenericRestRequest genericRequest)
        {
            // A fresh client per call means headers added for one request never reach the shared
            // template or later requests; it is disposed when the call ends.
            using var httpClient = new HttpClient();
            httpClient.BaseAddress = _client.BaseAddress;

            // Template headers are copied first, so per-request headers are added on top of them.
            foreach (var item in _client.DefaultRequestHeaders)
            {
                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
            }

            // The request path is joined to the base URL text with a slash; for example, base
            // .../api and Url items give .../api/items.
            var url = $"{_baseUrl}/{genericRequest.Url}";


            var parameters = new List<GenericRestParameter>();
            foreach (var param in genericRequest.Parameters)
            {
                // Header parameters go only onto this call's client; every other parameter type is
                // collected for the query string.
                if (param.ParameterType == GenericParameterType.Header)
                {
                    try
                    {
                        httpClient.DefaultRequestHeaders.Add(param.Key, (string)param.Value);
                    }
                    catch (Exception e)
                    {
                        //Ignore duplicated!
                    }

                    continue;
                }

                parameters.Add(param);
            }

            // Keys and values are URL-encoded. Values are written as invariant-culture text, so
            // numbers and booleans are sent too.
            if (parameters.Count > 0)
            {
                url += ToQueryString(parameters);
            }

            using var request = new HttpRequestMessage
            {
                RequestUri = new Uri(url, UriKind.RelativeOrAbsolute),
                Method = GetMethod(genericRequest.Method)
            };

            // The body is serialized with the SDK settings and sent as UTF-8 JSON; a null Body
            // sends no content.
            if (genericRequest.Body != null)
            {
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(genericRequest.Body,
                    new SdkJsonSerializerSettings());
                request.Content = new StringContent(json, Encoding.UTF8, "application/json");
            }
            

            // Blocking with .Result means a transport failure surfaces as an AggregateException. A
            // non-2xx status does not throw and comes back with IsSuccessful false.
            var responseTask = httpClient.SendAsync(request);
            using var response = responseTask.Result;


            return new GenericRestResponse()
            {
                Content = response.Content.ReadAsStringAsync().Result,
                IsSuccessful = response.IsSuccessStatusCode,
                StatusCode = response.StatusCode,
                StatusDescription = ""
            };
        }

        /// <summary>
        /// Builds ?k1=v1&amp;k2=v2 with each key and value URL-encoded. For example, key q with
        /// value "a b" gives ?q=a+b, 2.5 is written as 2.5 in every culture, and a null value gives
        /// q=.
        /// </summary>
        string ToQueryString(List<GenericRestParameter> parameters)
        {
            var pairs = parameters.Select(item => $"{System.Web.HttpUtility.UrlEncode(item.Key)}={System.Web.HttpUtility.UrlEncode(Convert.ToString(item.Value, System.Globalization.CultureInfo.InvariantCulture))}").ToList();

            return $"?{String.Join("&", pairs)}";
        }

        /// <summary>
        /// Any value not listed falls back to GET; PATCH is built by name because there is no
        /// HttpMethod.Patch field used here.
        /// </summary>
        HttpMethod GetMethod(GenericMethod genericRequestMethod)
        {
            switch (genericRequestMethod)
            {
                case GenericMethod.GET:
                    return HttpMethod.Get;
                case GenericMethod.POST:
                    return HttpMethod.Post;
                case GenericMethod.DELETE:
                    return HttpMethod.Delete;
                case GenericMethod.PATCH:
                    return new HttpMethod("PATCH");
                default:
                    return HttpMethod.Get;
            }
        }
    }
}
