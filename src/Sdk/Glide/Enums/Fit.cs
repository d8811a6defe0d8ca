/*
 * Five fit modes: contain, max, fill, stretch and crop.
 */
namespace BelroVio.Sdk.Glide.Enums
{
    public enum Fit
    {
        contain,
        max,
        fill,
        stretch,
        crop
    }
}
