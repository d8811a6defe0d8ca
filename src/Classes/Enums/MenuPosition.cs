/*
 * Which side the menu appears on; EnvVar picks Left.
 */
namespace BelroVio.Classes.Enums
{
    public enum MenuPosition
    {
        Left,
        Right
    }
}
