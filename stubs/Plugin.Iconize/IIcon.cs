// Stand-in for the Plugin.Iconize package: an icon, known by its key (such as "fal-angle-right").
namespace Plugin.Iconize
{
    public interface IIcon
    {
        string Key { get; }
    }

    public class Icon : IIcon
    {
        public Icon(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
