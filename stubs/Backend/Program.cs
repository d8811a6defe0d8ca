// Stand-in for the app's REST backend: the command line start.
namespace Backend
{
    /// <summary>
    /// dotnet run --project stubs/Backend -- --urls http://127.0.0.1:5080 [--data path/to/data.json] [--quiet]
    /// </summary>
    internal static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            var options = new BackendOptions
            {
                Url = Environment.GetEnvironmentVariable("ASPNETCORE_URLS") is { Length: > 0 } env ? env : BackendServer.DefaultUrl,
                LogRequests = true,
            };
            for (var i = 0; i < args.Length; i++)
            {
                var arg = args[i];
                string Value(string name)
                {
                    if (arg.StartsWith(name + "=", StringComparison.Ordinal)) return arg.Substring(name.Length + 1);
                    if (arg == name && i + 1 < args.Length) return args[++i];
                    return null;
                }
                string v;
                if ((v = Value("--urls")) != null) options.Url = v;
                else if ((v = Value("--data")) != null) options.DataFile = v;
                else if (arg == "--quiet") options.LogRequests = false;
                else if (arg == "--help" || arg == "-h")
                {
                    Console.WriteLine("Backend stand-in: --urls http://127.0.0.1:5080 [--data data.json] [--quiet]");
                    return 0;
                }
                else
                {
                    Console.Error.WriteLine($"unknown argument: {arg}");
                    return 2;
                }
            }

            if (options.DataFile != null)
            {
                options.DataFile = ResolveDataFile(options.DataFile);
                if (options.DataFile == null) return 2;
            }

            await using var host = await BackendServer.StartAsync(options);
            Console.WriteLine($"Backend stand-in for app {host.State.AppId} listening on {host.Url} (API base {host.ApiUrl}), data: {host.State.DataFile ?? "embedded data.json"}");
            await host.WaitForShutdownAsync();
            return 0;
        }

        /// <summary>
        /// A relative --data path is taken from the caller's folder: `dotnet run --project` runs the
        /// server in the project folder, but keeps the shell's PWD in the environment.
        /// </summary>
        private static string ResolveDataFile(string path)
        {
            var candidates = new List<string>();
            if (Path.IsPathRooted(path)) candidates.Add(path);
            else
            {
                var pwd = Environment.GetEnvironmentVariable("PWD");
                if (!string.IsNullOrEmpty(pwd)) candidates.Add(Path.Combine(pwd, path));
                candidates.Add(Path.GetFullPath(path));
            }
            var found = candidates.FirstOrDefault(File.Exists);
            if (found == null) Console.Error.WriteLine($"data file not found: {string.Join(" or ", candidates.Distinct())}");
            return found;
        }
    }
}
