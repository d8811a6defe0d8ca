using BelroVio.Sdk.Classes.RestClient.Base;
using System;

namespace BelroVio.Sdk.Classes.RestClient
{
    /// <summary>
    /// Value is cast to string by HttpRestClient, so a non-string value fails there.
    /// </summary>
    public class GenericRestParameter
    {
        public String Key { get; set; }
        public object Value { get; set; }
        public GenericParameterType ParameterType { get; set; }
    }
}
