/*
 * Adapts Newtonsoft.Json to RestSharp's ISerializer so that request bodies use the SDK's shared
 * settings: snake_case names, indented output, and null and default values left out. Serialize
 * reads only _settings; the other properties are only stored.
 */
using Newtonsoft.Json;
using RestSharp.Serializers;

namespace BelroVio.Sdk.Classes
{
    public class NewtonsoftJsonSerializer : ISerializer
    {
        private readonly JsonSerializerSettings _settings;

        public NewtonsoftJsonSerializer()
        {
            ContentType = "application/json";
            _settings = new SdkJsonSerializerSettings();
        }

        public string Serialize(object obj)
        {
            return JsonConvert.SerializeObject(obj, _settings);
        }

        public string DateFormat { get; set; }
        public string RootElement { get; set; }
        public string Namespace { get; set; }
        public string ContentType { get; set; }
    }
}
