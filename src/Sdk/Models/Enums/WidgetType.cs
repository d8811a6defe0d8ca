/*
 * Six widget kinds covering galleries, locations and posts.
 */
namespace BelroVio.Sdk.Models.Enums
{
    public enum WidgetType
    {
        GallerySingle,
        GalleryMultiple,
        GalleryPopup,
        LocationsAll,
        LocationsNearest,
        Posts
    }
}
