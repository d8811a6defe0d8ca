using BelroVio.Sdk.Classes.RestClient.Base;
using System;

namespace BelroVio.Sdk.Classes.RestClient
{
    /// <summary>
    /// HttpRestClient casts a header's Value to string, so a header with a non-string value is
    /// silently left out; other parameters go into its query string as invariant-culture text.
    /// </summary>
    public class GenericRestParameter
    {
        public String Key { get; set; }
        public object Value { get; set; }
        public GenericParameterType ParameterType { get; set; }
    }
}
