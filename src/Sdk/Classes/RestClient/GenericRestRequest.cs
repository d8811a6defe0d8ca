/*
 * Collects what one REST call needs: a relative URL, a method, header or query parameters and an
 * optional dictionary body. Either client implementation turns it into a real request.
 */
using BelroVio.Sdk.Classes.RestClient.Base;
using System;
using System.Collections.Generic;

namespace BelroVio.Sdk.Classes.RestClient
{
    public class GenericRestRequest
    {
        /// <summary>
        /// Null until AddBody is called; both clients send no body while it is null.
        /// </summary>
        private IDictionary<string, object> _body;
        readonly String _url;
        GenericMethod _method;
        /// <summary>
        /// Kept in insertion order, and duplicate keys are not filtered here.
        /// </summary>
        readonly List<GenericRestParameter> _parameters = new List<GenericRestParameter>();

        public GenericRestRequest(string url, GenericMethod method)
        {
            _url = url;
            _method = method;
        }

        public List<GenericRestParameter> Parameters => _parameters;
        public IDictionary<string,object> Body => _body;
        
        public void AddParameter(GenericRestParameter parameter)
        {
            _parameters.Add(parameter);
        }

        public GenericMethod Method => _method;

        public string Url => _url;

        /// <summary>
        /// Replaces any earlier body instead of merging with it.
        /// </summary>
        public void AddBody(IDictionary<string, object> parameters) => _body = parameters;
            

        /// <summary>
        /// Files the pair as a Url parameter, which HttpRestClient puts in the query string rather
        /// than in a header.
        /// </summary>
        public void AddParameter(string parameterKey, object parameterValue)
        {
            AddParameter(new GenericRestParameter
            {
                Key = parameterKey,
                Value = parameterValue,
                ParameterType = GenericParameterType.Url
            });
        }
    }
}
