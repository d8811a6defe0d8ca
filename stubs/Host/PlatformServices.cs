// Stand-in for the Xamarin.Forms platform of a phone (no renderer): the services Forms asks the
// platform for, answered plainly on this machine.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    /// <summary>
    /// Answers the requests Xamarin.Forms makes of its platform on this machine: main-thread work
    /// and timer ticks are posted to UiThread's queue, while storage, hashing and downloads use
    /// plain .NET classes.
    /// </summary>
    internal class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !UiThread.IsCurrent;

        /// <summary>
        /// This stub always gives Light, whereas a real Android device reports its system's dark or
        /// light setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => UiThread.Post(action);

        public Ticker CreateTicker() => new TimerTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 20;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
                return new MemoryStream(await client.GetByteArrayAsync(uri, cancellationToken));
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage();

        /// <summary>
        /// This only prints the link, where a device would open it in its browser.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[Uri] {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => UiThread.Post(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        public void QuitApplication() => Console.WriteLine("[App] quit");

        /// <summary>
        /// No renderer measures here: text takes 8 by 20 points a character, other views 40 by 40.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as Entry)?.Text;
            return text != null ? new SizeRequest(new Size(text.Length * 8, 20)) : new SizeRequest(new Size(40, 40));
        }

        private class TimerTicker : Ticker
        {
            private Timer _timer;

            protected override void EnableTimer()
            {
                _timer = new Timer(_ => UiThread.Post(() => SendSignals()), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                _timer?.Dispose();
                _timer = null;
            }
        }
    }

    /// <summary>
    /// The app's isolated storage (the image cache of Forms) as a folder in the temp directory.
    /// </summary>
    internal class FolderStorage : IIsolatedStorageFile
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "belrovio-storage");

        private static string Full(string path) => Path.Combine(Root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }

    internal class PhoneDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// These sizes are fixed here; on a real device they come from its display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    internal class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
