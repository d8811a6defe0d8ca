namespace BelroVio.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Returns fallback when value is null or empty, otherwise value unchanged; a string of
        /// spaces is kept as it is.
        /// </summary>
        public static string ConvertNullOrEmptyTo(this string value, string fallback)
        {
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
