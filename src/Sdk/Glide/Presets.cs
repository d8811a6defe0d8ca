/*
 * Named GlideOptions presets. Each getter returns a new instance, so changing a returned preset
 * does not affect later reads. Only Thumb sets a fit mode; the others fix a square size and a
 * quality.
 */
using BelroVio.Sdk.Glide.Enums;

namespace BelroVio.Sdk.Glide
{
    public static class Presets
    {
        public static GlideOptions Thumb => new GlideOptions
        {
            Height = 100,
            Width = 100,
            Fit = Enums.Fit.crop
        };
        public static GlideOptions Small => new GlideOptions
        {
            Height = 250,
            Width = 250,
            Quality = 70
        };
        public static GlideOptions Large => new GlideOptions
        {
            Height = 600,
            Width = 600,
            Quality = 85
        };
        public static GlideOptions Dashboard => new GlideOptions
        {
            Height = 800,
            Width = 800,
            Quality = 90
        };
        public static GlideOptions ExtraLarge => new GlideOptions
        {
            Height = 1024,
            Width = 1024,
            Quality = 85
        };
    }
}
