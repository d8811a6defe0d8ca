/*
 * Holds a country's code and name; outside code can only read them, and Newtonsoft fills the
 * private setters through the JsonProperty attributes.
 */
using Newtonsoft.Json;
using BelroVio.Sdk.Models.Base;

namespace BelroVio.Sdk.Models
{
    public class Country : BaseModel
    {
        [JsonProperty]
        public string Code { get; private set; }

        [JsonProperty]
        public string Name { get; private set; }
    }
}
