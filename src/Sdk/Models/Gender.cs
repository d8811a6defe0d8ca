/*
 * Each value is a character code, such as 'M' = 77, and EnumMember maps it to the same letter.
 * JSON uses TolerantEnumConverter.
 */
namespace BelroVio.Sdk.Models
{
	using System.Runtime.Serialization;
    using Classes;
    using Newtonsoft.Json;

    [JsonConverter(typeof(TolerantEnumConverter))]
    public enum Gender
    {
        [EnumMember(Value = "M")]
        Male = 'M',

        [EnumMember(Value = "F")]
        Female = 'F',

        [EnumMember(Value = "O")]
        Other = 'O',

        [EnumMember(Value = "U")]
        Unknown = 'U'
    }
}
