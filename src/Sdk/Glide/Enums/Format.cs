/*
 * Five image output formats, from jpg to webp.
 */
namespace BelroVio.Sdk.Glide.Enums
{
    public enum Format
    {
        jpg, pjpg, png, gif, webp
    }
}
