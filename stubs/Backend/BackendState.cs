// Stand-in for the app's REST backend: the in-memory state (application, stores, content, customers, tokens).
using System.Globalization;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Backend
{
    /// <summary>
    /// Everything the stand-in server knows, loaded from the data file and changed by requests.
    /// The collections are public so that a test can read or change them (for example clear a
    /// store's <see cref="StoreData.ExternalLinks"/>); take <see cref="Sync"/> while the server runs.
    /// JSON content is kept in its wire form (snake_case, enums as numbers).
    /// </summary>
    public sealed class BackendState
    {
        /// <summary>Lock taken by every request handler around its use of the state.</summary>
        public object Sync { get; } = new object();

        /// <summary>The path of the data file the state was loaded from (null when the embedded copy was used).</summary>
        public string DataFile { get; internal set; }

        /// <summary>The application's id (the build's Constants.AppId).</summary>
        public string AppId { get; set; }

        /// <summary>The application without stores: id, model_type, name, logo, styles, privacy.</summary>
        public JsonObject Application { get; set; }

        /// <summary>The id of the store sent as <c>default_store</c>.</summary>
        public string DefaultStoreId { get; set; }

        public List<StoreData> Stores { get; } = new List<StoreData>();

        public List<Customer> Customers { get; } = new List<Customer>();

        /// <summary>Live tokens: token → customer id. Logout removes the token.</summary>
        public Dictionary<string, string> Tokens { get; } = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>Push tokens seen per customer id (on requests with a valid token, login and register).</summary>
        public Dictionary<string, HashSet<string>> PushTokensByCustomer { get; } = new Dictionary<string, HashSet<string>>(StringComparer.Ordinal);

        /// <summary>Every express-booking request stored, in arrival order.</summary>
        public List<ExpressBookingRecord> ExpressBookings { get; } = new List<ExpressBookingRecord>();

        /// <summary>A log of the requests received (most recent last, capped at 5000).</summary>
        public List<RequestRecord> Requests { get; } = new List<RequestRecord>();

        private int _nextId = 100000;

        /// <summary>A new id, as a string of digits, never used by the data file.</summary>
        public string NewId()
        {
            return Interlocked.Increment(ref _nextId).ToString(CultureInfo.InvariantCulture);
        }

        public StoreData Store(string storeId)
        {
            return Stores.FirstOrDefault(s => string.Equals(s.Id, storeId, StringComparison.Ordinal));
        }

        public StoreData DefaultStore => Store(DefaultStoreId) ?? Stores.FirstOrDefault();

        public Customer FindCustomer(string customerId)
        {
            return Customers.FirstOrDefault(c => string.Equals(c.Id, customerId, StringComparison.Ordinal));
        }

        public Customer CustomerByEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email)) return null;
            return Customers.FirstOrDefault(c => string.Equals(c.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The customer a token belongs to, or null for a missing, unknown or logged-out token.</summary>
        public Customer CustomerForToken(string token)
        {
            if (string.IsNullOrEmpty(token)) return null;
            return Tokens.TryGetValue(token, out var id) ? FindCustomer(id) : null;
        }

        /// <summary>Issues a new random token for the customer.</summary>
        public string IssueToken(Customer customer)
        {
            var token = Guid.NewGuid().ToString("N");
            Tokens[token] = customer.Id;
            return token;
        }

        internal void RecordPushToken(string pushToken, Customer customer)
        {
            if (string.IsNullOrEmpty(pushToken) || customer == null) return;
            if (!PushTokensByCustomer.TryGetValue(customer.Id, out var set))
                PushTokensByCustomer[customer.Id] = set = new HashSet<string>(StringComparer.Ordinal);
            set.Add(pushToken);
            customer.PushToken = pushToken;
        }

        // ------------------------------------------------------------------ loading

        /// <summary>The default data file: data.json beside the assembly (or the current folder).</summary>
        public static string DefaultDataFile()
        {
            var candidates = new[]
            {
                Path.Combine(AppContext.BaseDirectory, "data.json"),
                Path.Combine(Path.GetDirectoryName(typeof(BackendState).Assembly.Location) ?? ".", "data.json"),
            };
            return candidates.FirstOrDefault(File.Exists);
        }

        /// <summary>
        /// Loads the state from a data file; with no path, from data.json beside the assembly, or
        /// else from the copy embedded in the assembly.
        /// </summary>
        public static BackendState Load(string dataFile = null)
        {
            string text;
            string used;
            if (!string.IsNullOrEmpty(dataFile))
            {
                used = Path.GetFullPath(dataFile);
                text = File.ReadAllText(used);
            }
            else if ((used = DefaultDataFile()) != null)
            {
                text = File.ReadAllText(used);
            }
            else
            {
                using var stream = typeof(BackendState).Assembly.GetManifestResourceStream("Backend.data.json")
                    ?? throw new FileNotFoundException("data.json was not found beside the Backend assembly nor embedded in it");
                using var reader = new StreamReader(stream);
                text = reader.ReadToEnd();
            }
            var state = FromJson(text);
            state.DataFile = used;
            return state;
        }

        /// <summary>Builds the state from the text of a data file.</summary>
        public static BackendState FromJson(string json)
        {
            var root = JsonNode.Parse(json, documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true })?.AsObject()
                ?? throw new InvalidDataException("the data file is empty");
            var state = new BackendState();

            var app = (root["application"] as JsonObject)?.DeepClone().AsObject() ?? throw new InvalidDataException("the data file has no application");
            state.AppId = (string)app["id"];
            state.DefaultStoreId = Wire.Str(app["default_store_id"]);
            app.Remove("default_store_id");
            app.Remove("stores");
            app.Remove("default_store");
            Wire.Default(app, "model_type", Wire.ModelApplication);
            if (app["privacy"] is not JsonArray) app["privacy"] = new JsonArray();
            foreach (var p in ((JsonArray)app["privacy"]).OfType<JsonObject>())
            {
                Wire.Default(p, "model_type", "App\\Models\\Privacy");
                if (p["value"] == null) p["value"] = false;
            }
            state.Application = app;

            foreach (var s in (root["stores"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                state.Stores.Add(StoreData.FromJson(s.DeepClone().AsObject(), state.AppId));
            if (state.DefaultStoreId == null) state.DefaultStoreId = state.Stores.FirstOrDefault()?.Id;

            foreach (var c in (root["customers"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                state.Customers.Add(Customer.FromJson(c.DeepClone().AsObject()));

            return state;
        }
    }

    /// <summary>One store: its wire form (without content) and its content, one list per module kind.
    /// A null list means the store has no such content (its routes answer 404).</summary>
    public sealed class StoreData
    {
        public string Id { get; set; }

        /// <summary>The full store as sent: id, model_type, application_id, name, description, dashboard_settings, modules.</summary>
        public JsonObject Store { get; set; }

        public JsonArray Modules => Store["modules"] as JsonArray;

        public JsonArray Gallery { get; set; }
        public JsonArray ServiceCategories { get; set; }
        /// <summary>Every service; a service with <c>category_id</c> belongs to that category, the others are loose.</summary>
        public JsonArray Services { get; set; }
        /// <summary>Promotions; their <c>promotionables</c> are references <c>{model_type, id}</c>, expanded when sent.</summary>
        public JsonArray Promotions { get; set; }
        public JsonArray Offers { get; set; }
        public JsonArray Posts { get; set; }
        public JsonArray Events { get; set; }
        public JsonObject Contacts { get; set; }
        public JsonObject About { get; set; }
        public JsonArray ExternalLinks { get; set; }
        public JsonArray ExpressBookingItems { get; set; }
        public JsonArray CardTypes { get; set; }

        /// <summary>The store's module of a ModuleType (by number), or null.</summary>
        public JsonObject Module(int moduleType)
        {
            return Modules?.OfType<JsonObject>().FirstOrDefault(m => Wire.Int(m["type"]) == moduleType);
        }

        public static JsonObject FindById(JsonArray list, string id)
        {
            return list?.OfType<JsonObject>().FirstOrDefault(o => Wire.Str(o["id"]) == id);
        }

        internal static StoreData FromJson(JsonObject s, string appId)
        {
            var content = s["content"] as JsonObject ?? new JsonObject();
            s.Remove("content");
            s["application_id"] = appId;
            Wire.Default(s, "model_type", Wire.ModelStore);
            if (s["description"] == null) s["description"] = "";
            if (s["modules"] is not JsonArray) s["modules"] = new JsonArray();
            if (s["dashboard_settings"] is not JsonObject) s["dashboard_settings"] = new JsonObject { ["dashboard_type"] = 0, ["widgets"] = new JsonArray() };
            var dash = (JsonObject)s["dashboard_settings"];
            Wire.Default(dash, "model_type", "App\\Models\\DashboardSettings");
            if (dash["widgets"] is not JsonArray) dash["widgets"] = new JsonArray();
            foreach (var w in ((JsonArray)dash["widgets"]).OfType<JsonObject>()) Wire.Default(w, "model_type", "App\\Models\\Widget");
            foreach (var m in ((JsonArray)s["modules"]).OfType<JsonObject>())
            {
                Wire.Default(m, "model_type", "App\\Models\\Module");
                if (m["badge_number"] == null) m["badge_number"] = 0;
                if (m["theme"] == null) m["theme"] = 0;
            }

            var store = new StoreData
            {
                Id = Wire.Str(s["id"]),
                Store = s,
                Gallery = List(content, "gallery", Wire.ModelImage),
                ServiceCategories = List(content, "service_categories", "App\\Models\\ServiceCategory"),
                Services = List(content, "services", Wire.ModelService),
                Promotions = List(content, "promotions", Wire.ModelPromotion),
                Offers = List(content, "offers", "App\\Models\\Offer"),
                Posts = List(content, "posts", "App\\Models\\Posts"),
                Events = List(content, "events", "App\\Models\\Event"),
                ExternalLinks = List(content, "external_links", "App\\Models\\ExternalLink"),
                ExpressBookingItems = List(content, "express_booking_items", "App\\Models\\ExpressBookingItem"),
                CardTypes = List(content, "card_types", "App\\Models\\CardType"),
                Contacts = content["contacts"] as JsonObject,
                About = content["about"] as JsonObject,
            };
            if (store.Contacts != null) Wire.Default(store.Contacts, "model_type", "App\\Models\\Places");
            if (store.About != null) Wire.Default(store.About, "model_type", "App\\Models\\About");
            foreach (var ct in store.CardTypes?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                if (ct["rewards"] is not JsonArray) ct["rewards"] = new JsonArray();
                foreach (var r in ((JsonArray)ct["rewards"]).OfType<JsonObject>()) Wire.Default(r, "model_type", "App\\Models\\Reward");
                if (ct["owned_by_app"] is JsonValue v && v.TryGetValue<bool>(out var b)) ct["owned_by_app"] = b ? "1" : "0";
            }
            foreach (var o in store.Offers?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                if (o["gallery"] is not JsonArray) o["gallery"] = new JsonArray();
            foreach (var e in store.Events?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                if (e["locations"] is not JsonArray) e["locations"] = new JsonArray();
            foreach (var p in store.Promotions?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                if (p["promotionables"] is not JsonArray) p["promotionables"] = new JsonArray();
            return store;
        }

        private static JsonArray List(JsonObject content, string key, string modelType)
        {
            if (content[key] is not JsonArray list) return null;
            foreach (var o in list.OfType<JsonObject>()) Wire.Default(o, "model_type", modelType);
            return list;
        }
    }

    /// <summary>A customer account and what belongs to it.</summary>
    public sealed class Customer
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string Language { get; set; } = "it-IT";

        /// <summary>Profile as sent: first_name, last_name, gender ("M"/"F"/"O"/"U"), birthday, ...</summary>
        public JsonObject Profile { get; set; }

        /// <summary>The device sent on the last login or register (without jwt_token).</summary>
        public JsonObject Device { get; set; }

        /// <summary>The push token linked to the customer (cleared by logout).</summary>
        public string PushToken { get; set; }

        /// <summary>Cards held: each {id, card_type_id, balance (string), history: [...]}.</summary>
        public List<JsonObject> Cards { get; } = new List<JsonObject>();

        /// <summary>Inbox: each notification has a store_id (not sent).</summary>
        public List<JsonObject> Notifications { get; } = new List<JsonObject>();

        /// <summary>Bookings: each has a store_id (not sent), bookables and maybe a bookable as references {model_type, id}.</summary>
        public List<JsonObject> Bookings { get; } = new List<JsonObject>();

        /// <summary>Ids of the events the customer is subscribed to.</summary>
        public HashSet<string> SubscribedEvents { get; } = new HashSet<string>(StringComparer.Ordinal);

        internal static Customer FromJson(JsonObject c)
        {
            var customer = new Customer
            {
                Id = Wire.Str(c["id"]),
                Email = Wire.Str(c["email"]),
                Password = Wire.Str(c["password"]),
                Language = Wire.Str(c["language"]) ?? "it-IT",
                Profile = c["profile"] as JsonObject ?? new JsonObject(),
            };
            Wire.Default(customer.Profile, "model_type", "App\\Models\\Profile");
            foreach (var card in (c["cards"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                Wire.Default(card, "model_type", "App\\Models\\Card");
                if (card["history"] is not JsonArray) card["history"] = new JsonArray();
                foreach (var h in ((JsonArray)card["history"]).OfType<JsonObject>()) Wire.Default(h, "model_type", "App\\Models\\HistoryItem");
                customer.Cards.Add(card.DeepClone().AsObject());
            }
            foreach (var n in (c["notifications"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                Wire.Default(n, "model_type", "App\\Models\\Notification");
                if (n["read"] == null) n["read"] = false;
                customer.Notifications.Add(n.DeepClone().AsObject());
            }
            foreach (var b in (c["bookings"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                Wire.Default(b, "model_type", Wire.ModelBooking);
                if (b["bookables"] is not JsonArray) b["bookables"] = new JsonArray();
                customer.Bookings.Add(b.DeepClone().AsObject());
            }
            foreach (var e in (c["subscribed_events"] as JsonArray ?? new JsonArray()))
                customer.SubscribedEvents.Add(Wire.Str(e));
            return customer;
        }
    }

    /// <summary>An express-booking request as stored.</summary>
    public sealed class ExpressBookingRecord
    {
        public string Id { get; set; }
        public string CustomerId { get; set; }
        public string StoreId { get; set; }
        public DateTime Date { get; set; }
        public string Message { get; set; }
        public List<string> ItemIds { get; set; } = new List<string>();
        public List<string> ItemTitles { get; set; } = new List<string>();

        public override string ToString()
        {
            return $"{Id} customer {CustomerId} store {StoreId} on {Date:yyyy-MM-dd}: {string.Join(", ", ItemTitles)}" +
                   (string.IsNullOrEmpty(Message) ? "" : $" ({Message})");
        }
    }

    /// <summary>One request as received.</summary>
    public sealed class RequestRecord
    {
        public string Method { get; set; }
        public string Path { get; set; }
        public string Query { get; set; }
        /// <summary>The access token sent (valid or not), or null.</summary>
        public string Token { get; set; }
        /// <summary>The customer the token belongs to, or null (anonymous).</summary>
        public string CustomerId { get; set; }
        public string PushToken { get; set; }
        public int StatusCode { get; set; }

        public override string ToString()
        {
            return $"{Method} {Path}{Query} -> {StatusCode}" + (CustomerId != null ? $" (customer {CustomerId})" : Token != null ? " (bad token)" : "");
        }
    }
}
