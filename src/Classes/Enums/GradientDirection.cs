/*
 * Names the two directions a gradient can run: Orizontal and Vertical.
 */
namespace BelroVio.Classes.Enums
{
    public enum GradientDirection
    {
        Orizontal,
        Vertical
    }
}
