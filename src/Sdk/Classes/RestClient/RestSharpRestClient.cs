/*
 * Implements the same client contract on RestSharp. The RestSharp client is built once from the
 * base URL, and headers added by AddHeader stay on it as default parameters sent with every call.
 * Execute builds a new request per call with that request's headers and other parameters. It marks
 * POST and PATCH as JSON, attaches any body, runs the request synchronously and copies the result
 * into GenericRestResponse.
 */
using System;
using BelroVio.Sdk.Classes.RestClient.Base;
using BelroVio.Sdk.Classes.RestClient.Interfaces;
using RestSharp;
using Method = RestSharp.Method;

namespace BelroVio.Sdk.Classes.RestClient
{
    public class RestSharpRestClient : GenericRestClient, IMyRestClient
    {
        private global::RestSharp.RestClient _client;
        public RestSharpRestClient(Uri url) : base(url)
        {
            _client = new global::RestSharp.RestClient(url);
        }

        public void AddHeader(GenericRestParameter genericRestParameter)
        {
            // Unlike HttpRestClient, the value is passed as an object with no string cast, and no
            // exception is caught.
            _client.AddDefaultParameter(new Parameter(genericRestParameter.Key, genericRestParameter.Value, ParameterType.HttpHeader));
        }

        public GenericRestResponse Execute(GenericRestRequest genericRequest)
        {
            // RestRequest resolves to the SDK subclass, which installs NewtonsoftJsonSerializer,
            // so AddJsonBody below uses the SDK JSON settings.
            RestRequest request = new RestRequest(genericRequest.Url, GetMethod(genericRequest.Method));
            
            foreach (var param in genericRequest.Parameters)
            {
                if (param.ParameterType == GenericParameterType.Header)
                {
                    request.AddParameter(new Parameter(param.Key, param.Value, ParameterType.HttpHeader));
                    continue;
                }
                
                // Non-header parameters get RestSharp's default parameter type; they are not
                // forced into the query string as in HttpRestClient.
                request.AddParameter(param.Key, param.Value);
            }

            // Only POST and PATCH set RequestFormat to JSON; other methods keep RestSharp's
            // default.
            switch (genericRequest.Method)
            {
                case GenericMethod.POST:
                    request.RequestFormat = DataFormat.Json;
                    break;
                case GenericMethod.PATCH:
                    request.RequestFormat = DataFormat.Json;
                    break;
            }

            if (genericRequest.Body != null)
            {
                request.AddJsonBody(genericRequest.Body);
            }

            // execute the request
            var response = _client.Execute(request);

            return new GenericRestResponse()
            {
                Content = response.Content,
                IsSuccessful = response.IsSuccessful,
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription
            };
          }

        /// <summary>
        /// Any value not listed falls back to GET.
        /// </summary>
        Method GetMethod(GenericMethod genericRequestMethod)
        {
            switch (genericRequestMethod)
            {
                case GenericMethod.GET: return Method.GET;
                case GenericMethod.POST: return Method.POST;
                case GenericMethod.DELETE: return Method.DELETE;
                case GenericMethod.PATCH: return Method.PATCH;
                default:
                    return Method.GET;
            }
        }
    }
}
