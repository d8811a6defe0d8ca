/*
 * The four request methods available: GET, POST, DELETE and PATCH.
 */
namespace BelroVio.Sdk.Classes.RestClient.Base
{
    public enum GenericMethod
    {
        GET,
        POST,
        DELETE,
        PATCH
    }
}
