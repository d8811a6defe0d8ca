/*
 * Adds header parameters, then executes a request and returns its response directly.
 */
namespace BelroVio.Sdk.Classes.RestClient.Interfaces
{
    using Base;

    public interface IMyRestClient
    {
        void AddHeader(GenericRestParameter restParameter);
        GenericRestResponse Execute(GenericRestRequest genericRequest);
    }
}
