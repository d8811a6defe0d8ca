/*
 * Ten named font styles. JSON reads and writes them through TolerantEnumConverter.
 */
namespace BelroVio.Sdk.Models.Enums
{
    using Classes;
    using Newtonsoft.Json;

	[JsonConverter(typeof(TolerantEnumConverter))]
	public enum FontStyle
	{
		Minimal,
		Fumetto,
		Calligrafico,
		Classico,
		Vintage,
		Natural,
		Futuristico,
		Elegante,
		Geometrico,
		Moderno
    }
}
