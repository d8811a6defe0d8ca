/*
 * Places a request parameter either in a header or in the URL.
 */
namespace BelroVio.Sdk.Classes.RestClient.Base
{
    public enum GenericParameterType
    {
        Header,
        Url
    }
}
