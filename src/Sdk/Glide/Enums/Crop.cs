/*
 * Nine crop anchors forming a 3×3 grid, from top-left to bottom-right.
 */
namespace BelroVio.Sdk.Glide.Enums
{
    public enum Crop
    {
        cropTopLeft, 
        cropTop, 
        cropTopRight, 
        cropLeft, 
        cropCenter, 
        cropRight, 
        cropBottomLeft, 
        cropBottom, 
        cropBottomRight
    }
}
