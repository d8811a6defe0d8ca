namespace BelroVio.Controls
{
    /// <summary>
    /// FFImageLoading's cached image, under the app's controls namespace.
    /// </summary>
    public class CachedImage : FFImageLoading.Forms.CachedImage
    {
    }
}
