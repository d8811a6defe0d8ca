/*
 * Shared Newtonsoft settings: indented output, unknown members ignored when reading, and nulls and
 * defaults such as 0 or false omitted when writing. Property names become snake_case, so
 * BadgeNumber becomes badge_number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace BelroVio.Sdk.Classes
{
    public class SdkJsonSerializerSettings : JsonSerializerSettings
    {
        public SdkJsonSerializerSettings()
        {
            Formatting = Formatting.Indented;
            MissingMemberHandling = MissingMemberHandling.Ignore;
            NullValueHandling = NullValueHandling.Ignore;
            DefaultValueHandling = DefaultValueHandling.Ignore;
            ContractResolver = new DefaultContractResolver
            {
                NamingStrategy = new SnakeCaseNamingStrategy()
            };
        }
    }
}
