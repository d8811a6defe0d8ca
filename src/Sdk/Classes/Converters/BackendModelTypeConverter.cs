using System;
using Autofac.Core.Registration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BelroVio.Sdk.Models.Interfaces;
using BelroVio.ViewModels.Base;

namespace BelroVio.Sdk.Classes.Converters
{
    /// <summary>
    /// Reads a model declared as an interface (IBookable, IPromotionable) by its "model_type": the
    /// text after the last "\" (for example "Service" from "App\Models\Service") is the name the
    /// model is registered under in the Locator. Writing is left to Json.NET.
    /// </summary>
    public class BackendModelTypeConverter : JsonConverter
    {
        private static readonly string MODEL_TYPE_FIELD = "model_type";

        public override bool CanConvert(Type objectType)
        {
            return typeof(IBackendModel).IsAssignableFrom(objectType);
        }

        /// <summary>
        /// False, so Json.NET writes the concrete object itself, with its own properties.
        /// </summary>
        public override bool CanWrite => false;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException("BackendModelTypeConverter only reads; Json.NET writes the model itself.");
        }

        /// <summary>
        /// Returns null for a null item, an item that is not an object, a missing or unregistered
        /// model type, or a model that does not fit the declared type (an Offer in a list of
        /// IPromotionable, for instance).
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            return CreateModel(token as JObject, objectType, serializer);
        }

        /// <summary>
        /// Resolves a new model for the JSON's model type and fills it with the same serializer, so
        /// snake_case names and the nested converters apply.
        /// </summary>
        private static object CreateModel(JObject json, Type objectType, JsonSerializer serializer)
        {
            if (json == null)
                return null;

            var className = GetClassName(json);
            if (string.IsNullOrEmpty(className))
                return null;

            IBackendModel model;
            try
            {
                model = Locator.Instance.ResolveNamed<IBackendModel>(className);
            }
            catch (ComponentNotRegisteredException)
            {
                return null;
            }

            if (model == null || !objectType.IsInstanceOfType(model))
                return null;

            using (var reader = json.CreateReader())
            {
                serializer.Populate(reader, model);
            }

            return model;
        }

        /// <summary>
        /// "App\Models\Service" gives "Service"; a value without "\" is taken whole.
        /// </summary>
        private static string GetClassName(JObject json)
        {
            var modelTypeToken = json.GetValue(MODEL_TYPE_FIELD, StringComparison.OrdinalIgnoreCase);
            if (modelTypeToken == null || modelTypeToken.Type != JTokenType.String)
                return null;

            var modelType = ((string)modelTypeToken).Trim();
            return modelType.Substring(modelType.LastIndexOf("\\", StringComparison.Ordinal) + 1);
        }
    }
}
