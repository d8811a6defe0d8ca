/*
 * Common base for the SDK's REST clients; its constructor ignores the given URL.
 */
using BelroVio.Sdk.Classes.RestClient.Interfaces;
using System;

namespace BelroVio.Sdk.Classes.RestClient.Base
{
    public abstract class GenericRestClient
    {
        protected GenericRestClient(Uri url)
        {
        }
    }
}
