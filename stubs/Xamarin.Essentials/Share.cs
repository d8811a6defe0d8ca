// Stand-in for the Xamarin.Essentials package: Share. Prints what the share sheet would offer
// ("[Share] title=... subject=... text=... uri=...") and keeps the line in DeviceLog.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareTextRequest
    {
        public string Title { get; set; }

        public string Subject { get; set; }

        public string Text { get; set; }

        public string Uri { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            DeviceLog.Add($"[Share] title=\"{request?.Title}\" subject=\"{request?.Subject}\" text=\"{request?.Text}\" uri={request?.Uri}");
            return Task.CompletedTask;
        }
    }
}
