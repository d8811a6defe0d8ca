// Stand-in for the app's REST backend: starting and stopping the server (used by Program and by tests).
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace Backend
{
    /// <summary>How to start the stand-in server.</summary>
    public sealed class BackendOptions
    {
        /// <summary>Where to listen; several may be separated by ';'. Port 0 picks a free port.</summary>
        public string Url { get; set; } = BackendServer.DefaultUrl;

        /// <summary>The data file; null for data.json beside the assembly (or the embedded copy).</summary>
        public string DataFile { get; set; }

        /// <summary>Print one line per request on the console.</summary>
        public bool LogRequests { get; set; }
    }

    /// <summary>Starts the stand-in server in-process.</summary>
    public static class BackendServer
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";

        /// <summary>Starts the server on <paramref name="url"/> (port 0 = a free port) with data.json beside the assembly.</summary>
        public static BackendHost Start(string url)
        {
            return StartAsync(new BackendOptions { Url = url }).GetAwaiter().GetResult();
        }

        public static async Task<BackendHost> StartAsync(BackendOptions options)
        {
            var state = BackendState.Load(options.DataFile);
            var app = Build(state, options);
            await app.StartAsync().ConfigureAwait(false);
            var addresses = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()?.Addresses;
            var url = addresses?.FirstOrDefault() ?? options.Url.Split(';')[0];
            return new BackendHost(app, state, url.TrimEnd('/'));
        }

        /// <summary>Builds (without starting) the web application serving <paramref name="state"/>.</summary>
        public static WebApplication Build(BackendState state, BackendOptions options)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                ApplicationName = typeof(BackendServer).Assembly.GetName().Name,
                ContentRootPath = AppContext.BaseDirectory,
                EnvironmentName = "Production",
                Args = Array.Empty<string>(),
            });
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.Configure<ConsoleLifetimeOptions>(o => o.SuppressStatusMessages = true);
            builder.WebHost.UseUrls(options.Url.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
            builder.Services.AddSingleton(state);

            var app = builder.Build();

            // 1. Any failure is answered with JSON, never an HTML page.
            app.Use(async (ctx, next) =>
            {
                try
                {
                    await next();
                }
                catch (Exception ex) when (!ctx.Response.HasStarted)
                {
                    ctx.Response.Clear();
                    ctx.Response.StatusCode = 500;
                    ctx.Response.ContentType = "application/json; charset=utf-8";
                    await ctx.Response.WriteAsync(Wire.ErrorBody("Errore del server: " + ex.Message).ToJsonString(Wire.JsonOptions));
                }
            });

            // 2. Read the body once, find the token, language and push token, record the request.
            app.Use(async (ctx, next) =>
            {
                var call = await ReadCallAsync(ctx, state);
                ctx.Items[typeof(Call)] = call;
                await next();
                var record = new RequestRecord
                {
                    Method = ctx.Request.Method,
                    Path = ctx.Request.Path.Value,
                    Query = ctx.Request.QueryString.Value,
                    Token = call.Token,
                    CustomerId = call.Customer?.Id,
                    PushToken = call.PushToken,
                    StatusCode = ctx.Response.StatusCode,
                };
                lock (state.Sync)
                {
                    state.Requests.Add(record);
                    if (state.Requests.Count > 5000) state.Requests.RemoveRange(0, state.Requests.Count - 5000);
                }
                if (options.LogRequests) Console.WriteLine(record.ToString());
            });

            // 3. Errors without a body (405, ...) get the JSON error form.
            app.UseStatusCodePages(async context =>
            {
                var response = context.HttpContext.Response;
                response.ContentType = "application/json; charset=utf-8";
                var text = response.StatusCode switch
                {
                    404 => "Risorsa non trovata",
                    405 => "Metodo non consentito",
                    401 => "Non autenticato: effettua l'accesso",
                    _ => "Errore " + response.StatusCode,
                };
                await response.WriteAsync(Wire.ErrorBody(text).ToJsonString(Wire.JsonOptions));
            });

            app.UseRouting();
            Api.Map(app, state);
            return app;
        }

        private static async Task<Call> ReadCallAsync(HttpContext ctx, BackendState state)
        {
            var call = new Call();
            var request = ctx.Request;

            // Body: a JSON object (anything else reads as an empty one).
            if (request.ContentLength > 0 || request.Headers.TransferEncoding.Count > 0)
            {
                string text;
                using (var reader = new StreamReader(request.Body, Encoding.UTF8, leaveOpen: true))
                    text = await reader.ReadToEndAsync();
                try { call.Body = JsonNode.Parse(text) as JsonObject; }
                catch (JsonException) { }
            }
            call.Body ??= new JsonObject();

            // Token: "Authorization: Bearer x".
            var auth = request.Headers.Authorization.ToString();
            call.Token = auth.StartsWith("Bearer ", StringComparison.Ordinal) ? NonEmpty(auth.Substring(7)) : null;

            // Language: the Accept-Language header, e.g. "it-IT".
            call.Language = NonEmpty(request.Headers.AcceptLanguage.ToString());

            // Push token: the X-Push-Token header.
            call.PushToken = NonEmpty(request.Headers["X-Push-Token"].ToString());

            lock (state.Sync)
            {
                call.Customer = state.CustomerForToken(call.Token);
                state.RecordPushToken(call.PushToken, call.Customer);
            }
            return call;
        }

        private static string NonEmpty(string s)
        {
            return string.IsNullOrWhiteSpace(s) ? null : s.Trim();
        }
    }

    /// <summary>What the middleware found in a request.</summary>
    internal sealed class Call
    {
        public JsonObject Body { get; set; }
        public string Token { get; set; }
        /// <summary>The customer of a valid token, or null (anonymous).</summary>
        public Customer Customer { get; set; }
        public string Language { get; set; }
        public string PushToken { get; set; }
    }

    /// <summary>A running stand-in server.</summary>
    public sealed class BackendHost : IAsyncDisposable, IDisposable
    {
        internal BackendHost(WebApplication app, BackendState state, string url)
        {
            App = app;
            State = state;
            Url = url;
        }

        public WebApplication App { get; }

        /// <summary>The in-memory state served (public so a test may read or change it; lock State.Sync).</summary>
        public BackendState State { get; }

        /// <summary>The address actually listened on, e.g. "http://127.0.0.1:5080" (no trailing slash).</summary>
        public string Url { get; }

        /// <summary>The app's base URL: Url + "/api/".</summary>
        public string ApiUrl => Url + "/api/";

        /// <summary>host:port, as the app's Variables.Url / BELROVIO_URL wants it.</summary>
        public string HostAndPort => new Uri(Url).Authority;

        public Task WaitForShutdownAsync()
        {
            return App.WaitForShutdownAsync();
        }

        public async ValueTask DisposeAsync()
        {
            try { await App.StopAsync().ConfigureAwait(false); } catch (ObjectDisposedException) { }
            await App.DisposeAsync().ConfigureAwait(false);
        }

        public void Dispose()
        {
            DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
