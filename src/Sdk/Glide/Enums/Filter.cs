/*
 * Two image filters: greyscale and sepia.
 */
namespace BelroVio.Sdk.Glide.Enums
{
    public enum Filter
    {
        greyscale, sepia
    }
}
