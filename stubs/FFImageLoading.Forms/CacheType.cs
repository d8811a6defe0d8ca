// Stand-in for the Xamarin.FFImageLoading package: CacheType, where a loaded image is cached.
namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Disk
    }
}
