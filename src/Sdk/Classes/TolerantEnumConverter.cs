using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BelroVio.Sdk.Classes
{
    /// <summary>
    /// Enum converter that never fails on a value it does not know. It reads EnumMember values and
    /// member names in any case, and numbers; anything else becomes the member named "Unknown" if
    /// the enum has one, otherwise the default value (null for a nullable enum). It writes the
    /// EnumMember value, or the member name when there is none. Set on an enum type, it is used for
    /// that type everywhere.
    /// </summary>
    public class TolerantEnumConverter : JsonConverter
    {
        private static readonly string UNKNOWN_MEMBER = "Unknown";

        public override bool CanConvert(Type objectType)
        {
            return GetEnumType(objectType).IsEnum;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var enumType = GetEnumType(objectType);
            var isNullable = Nullable.GetUnderlyingType(objectType) != null;
            var token = JToken.Load(reader);

            if (token.Type == JTokenType.Null || token.Type == JTokenType.Undefined)
                return isNullable ? null : GetFallback(enumType, false);

            switch (token.Type)
            {
                case JTokenType.String:
                    return FromText(enumType, ((string)token).Trim()) ?? GetFallback(enumType, isNullable);
                case JTokenType.Integer:
                    return FromNumber(enumType, token) ?? GetFallback(enumType, isNullable);
                case JTokenType.Float:
                    var number = (double)token;
                    if (Math.Floor(number) == number && number >= long.MinValue && number <= long.MaxValue)
                        return FromNumber(enumType, new JValue((long)number)) ?? GetFallback(enumType, isNullable);
                    return GetFallback(enumType, isNullable);
                default:
                    return GetFallback(enumType, isNullable);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            var type = value.GetType();
            if (!type.IsEnum)
            {
                serializer.Serialize(writer, value);
                return;
            }

            var name = Enum.GetName(type, value);
            if (name == null)
            {
                // Not a member (for example 0 in an enum without a zero member): written as its
                // number.
                writer.WriteValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
                return;
            }

            var enumMember = type.GetField(name).GetCustomAttribute<EnumMemberAttribute>();
            writer.WriteValue(enumMember?.Value ?? name);
        }

        private static Type GetEnumType(Type objectType)
        {
            return Nullable.GetUnderlyingType(objectType) ?? objectType;
        }

        private static FieldInfo[] GetMembers(Type enumType)
        {
            return enumType.GetFields(BindingFlags.Public | BindingFlags.Static);
        }

        /// <summary>
        /// EnumMember values win over member names, then a numeric string is read as a number.
        /// </summary>
        private static object FromText(Type enumType, string text)
        {
            if (text.Length == 0)
                return null;

            var members = GetMembers(enumType);

            var byEnumMember = members.FirstOrDefault(f =>
                string.Equals(f.GetCustomAttribute<EnumMemberAttribute>()?.Value, text, StringComparison.OrdinalIgnoreCase));
            if (byEnumMember != null)
                return byEnumMember.GetValue(null);

            var byName = members.FirstOrDefault(f => string.Equals(f.Name, text, StringComparison.OrdinalIgnoreCase));
            if (byName != null)
                return byName.GetValue(null);

            long number;
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return FromNumber(enumType, new JValue(number));

            return null;
        }

        /// <summary>
        /// Only numbers that are members count; any other number is unknown.
        /// </summary>
        private static object FromNumber(Type enumType, JToken token)
        {
            try
            {
                var value = Enum.ToObject(enumType, token.Value<long>());
                return Enum.IsDefined(enumType, value) ? value : null;
            }
            catch (Exception)
            {
                // Out of the range of long or of the enum's underlying type.
                return null;
            }
        }

        private static object GetFallback(Type enumType, bool isNullable)
        {
            var unknown = GetMembers(enumType).FirstOrDefault(f => string.Equals(f.Name, UNKNOWN_MEMBER, StringComparison.OrdinalIgnoreCase));
            if (unknown != null)
                return unknown.GetValue(null);

            return isNullable ? null : Activator.CreateInstance(enumType);
        }
    }
}
