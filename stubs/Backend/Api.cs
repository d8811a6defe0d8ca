// Stand-in for the app's REST backend: the routes the app's SDK calls (src/Sdk/Repositories) and what they do.
using System.Net;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace Backend
{
    /// <summary>The API routes. Every handler runs under the state lock.</summary>
    internal static class Api
    {
        // ModuleType numbers
        private const int Cards = 1, Events = 2, Gallery = 3, Contacts = 5, Offers = 6, Posts = 7, Promotions = 8,
            PushNotifications = 9, Bookings = 10, Aboutus = 11, Services = 12, ExternalLinks = 13, ExpressBookings = 14;

        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.Compiled);

        public static void Map(WebApplication app, BackendState state)
        {
            string R(HttpContext ctx, string name) => ctx.Request.RouteValues[name]?.ToString();

            var a = app.MapGroup("/api/applications/{appId}");
            a.MapGet("", (HttpContext c) => Run(c, state, call => Application(state, call, R(c, "appId"))));
            a.MapGet("stores/{storeId}", (HttpContext c) => Run(c, state, call => WithStore(state, c, s => Wire.Ok(StoreFull(s)))));

            a.MapPost("login", (HttpContext c) => Run(c, state, call => Login(state, call, R(c, "appId"))));
            a.MapPost("register", (HttpContext c) => Run(c, state, call => Register(state, call, R(c, "appId"))));
            a.MapPost("logout", (HttpContext c) => Run(c, state, call => Logout(state, call)));
            a.MapGet("user", (HttpContext c) => Run(c, state, call => User(state, call, R(c, "appId"))));

            var s = a.MapGroup("stores/{storeId}");

            // Gallery
            s.MapGet("gallery", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                st.Gallery == null ? NoModule() : Wire.Ok(Wrapper(st, Gallery, st.Gallery.OfType<JsonObject>().Select(Wire.Clean))))));

            // Services
            s.MapGet("cat_services", (HttpContext c) => Run(c, state, call => WithStore(state, c, st => ServiceCategoriesOf(st))));
            s.MapGet("cat_services/{id}", (HttpContext c) => Run(c, state, call => WithStore(state, c, st => ServiceCategory(st, R(c, "id")))));
            s.MapGet("services/{id}", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                StoreData.FindById(st.Services, R(c, "id")) is { } x ? Wire.Ok(ServiceOut(st, x)) : Wire.NotFound("Servizio non trovato"))));

            // Promotions, offers, posts
            s.MapGet("promotions", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                st.Promotions == null ? NoModule() : Wire.Ok(Wrapper(st, Promotions, st.Promotions.OfType<JsonObject>().Select(x => PromotionOut(st, x)))))));
            s.MapGet("promotions/{id}", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                StoreData.FindById(st.Promotions, R(c, "id")) is { } x ? Wire.Ok(PromotionOut(st, x)) : Wire.NotFound("Promozione non trovata"))));
            s.MapGet("offers", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                st.Offers == null ? NoModule() : Wire.Ok(Wrapper(st, Offers, st.Offers.OfType<JsonObject>().Select(Wire.Clean))))));
            s.MapGet("offers/{id}", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                StoreData.FindById(st.Offers, R(c, "id")) is { } x ? Wire.Ok(Wire.Clean(x)) : Wire.NotFound("Offerta non trovata"))));
            s.MapGet("posts", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                st.Posts == null ? NoModule() : Wire.Ok(Wrapper(st, Posts, st.Posts.OfType<JsonObject>().Select(Wire.Clean))))));
            s.MapGet("posts/{id}", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                StoreData.FindById(st.Posts, R(c, "id")) is { } x ? Wire.Ok(Wire.Clean(x)) : Wire.NotFound("Notizia non trovata"))));

            // Events
            s.MapGet("events", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                st.Events == null ? NoModule() : Wire.Ok(Wrapper(st, Events, st.Events.OfType<JsonObject>().Select(x => EventOut(x, call.Customer)))))));
            s.MapGet("events/{id}", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                StoreData.FindById(st.Events, R(c, "id")) is { } x ? Wire.Ok(EventOut(x, call.Customer)) : Wire.NotFound("Evento non trovato"))));
            s.MapPost("events/{id}/subscribe", (HttpContext c) => Run(c, state, call => WithStore(state, c, st => Subscribe(st, call, R(c, "id"), true))));
            s.MapPost("events/{id}/unsubscribe", (HttpContext c) => Run(c, state, call => WithStore(state, c, st => Subscribe(st, call, R(c, "id"), false))));

            // Contacts, about, external links
            s.MapGet("contacts", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                st.Contacts == null ? NoModule() : Wire.Ok(WrapperItem(st, Contacts, Wire.Clean(st.Contacts))))));
            s.MapGet("aboutus", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                st.About == null ? NoModule() : Wire.Ok(WrapperItem(st, Aboutus, Wire.Clean(st.About))))));
            s.MapGet("externalLinks", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                st.ExternalLinks == null ? NoModule() : Wire.Ok(Wrapper(st, ExternalLinks, st.ExternalLinks.OfType<JsonObject>().Select(Wire.Clean))))));

            // Express bookings
            s.MapGet("expressBookings", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                call.Customer == null ? Wire.Unauthorized()
                : st.ExpressBookingItems == null ? NoModule()
                : Wire.Ok(Wrapper(st, ExpressBookings, st.ExpressBookingItems.OfType<JsonObject>().Select(Wire.Clean))))));
            s.MapPost("expressBookings", (HttpContext c) => Run(c, state, call => WithStore(state, c, st => PostExpressBooking(state, st, call))));

            // Cards
            s.MapGet("cards", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                st.CardTypes == null ? NoModule() : Wire.Ok(Wrapper(st, Cards, st.CardTypes.OfType<JsonObject>().Select(x => CardTypeOut(x, call.Customer)))))));
            s.MapGet("cards/{id}", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                StoreData.FindById(st.CardTypes, R(c, "id")) is { } x ? Wire.Ok(CardTypeOut(x, call.Customer)) : Wire.NotFound("Carta non trovata"))));

            // Notifications
            s.MapGet("pushNotifications", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                call.Customer == null ? Wire.Unauthorized()
                : Wire.Ok(Wrapper(st, PushNotifications, NotificationsOf(call.Customer, st).Select(Wire.Clean))))));
            s.MapGet("pushNotifications/{id}", (HttpContext c) => Run(c, state, call => WithStore(state, c, st => Notification(st, call, R(c, "id"), delete: false))));
            s.MapDelete("pushNotifications/{id}", (HttpContext c) => Run(c, state, call => WithStore(state, c, st => Notification(st, call, R(c, "id"), delete: true))));

            // Bookings
            s.MapGet("bookings", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                call.Customer == null ? Wire.Unauthorized()
                : Wire.Ok(Wrapper(st, Bookings, BookingsOf(call.Customer, st).Select(b => BookingOut(state, b)))))));
            s.MapGet("bookings/{id}", (HttpContext c) => Run(c, state, call => WithStore(state, c, st =>
                call.Customer == null ? Wire.Unauthorized()
                : BookingsOf(call.Customer, st).FirstOrDefault(b => Wire.Str(b["id"]) == R(c, "id")) is { } b ? Wire.Ok(BookingOut(state, b))
                : Wire.NotFound("Prenotazione non trovata"))));
            s.MapPost("bookings", (HttpContext c) => Run(c, state, call => WithStore(state, c, st => PostBooking(state, st, call))));

            // The password-reset web page (outside /api).
            app.MapGet("/applications/{appId}/password/reset", (HttpContext c) => PasswordResetPage(state, R(c, "appId"), sent: false));
            app.MapPost("/applications/{appId}/password/reset", (HttpContext c) => PasswordResetPage(state, R(c, "appId"), sent: true));

            app.MapFallback(() => Wire.Error(404, "Risorsa non trovata"));
        }

        private static IResult Run(HttpContext ctx, BackendState state, Func<Call, IResult> handler)
        {
            var call = (Call)ctx.Items[typeof(Call)];
            var appId = ctx.Request.RouteValues["appId"]?.ToString();
            lock (state.Sync)
            {
                if (!string.Equals(appId, state.AppId, StringComparison.Ordinal))
                    return Wire.NotFound("Applicazione non trovata");
                return handler(call);
            }
        }

        private static IResult WithStore(BackendState state, HttpContext ctx, Func<StoreData, IResult> handler)
        {
            var store = state.Store(ctx.Request.RouteValues["storeId"]?.ToString());
            return store == null ? Wire.NotFound("Negozio non trovato") : handler(store);
        }

        private static IResult NoModule()
        {
            return Wire.NotFound("Modulo non disponibile in questo negozio");
        }

        // ------------------------------------------------------------------ application and store

        private static IResult Application(BackendState state, Call call, string appId)
        {
            var data = Wire.Clean(state.Application);
            var stores = new JsonArray();
            foreach (var st in state.Stores) stores.Add(StoreLight(st));
            data["stores"] = stores;
            data["default_store"] = state.DefaultStore is { } d ? StoreFull(d) : null;
            return Wire.Ok(data);
        }

        private static JsonObject StoreFull(StoreData store)
        {
            return Wire.Clean(store.Store);
        }

        private static JsonObject StoreLight(StoreData store)
        {
            return new JsonObject
            {
                ["id"] = store.Id,
                ["model_type"] = Wire.ModelStore,
                ["application_id"] = store.Store["application_id"]?.DeepClone(),
                ["name"] = store.Store["name"]?.DeepClone(),
                ["description"] = store.Store["description"]?.DeepClone(),
            };
        }

        /// <summary>{theme, description, items} with the module's theme and description.</summary>
        private static JsonObject Wrapper(StoreData store, int moduleType, IEnumerable<JsonNode> items)
        {
            var module = store.Module(moduleType);
            var list = new JsonArray();
            foreach (var i in items) list.Add(i);
            return new JsonObject
            {
                ["id"] = module?["id"]?.DeepClone(),
                ["theme"] = Wire.Int(module?["theme"]) ?? 0,
                ["description"] = Wire.Str(module?["description"]) ?? "",
                ["items"] = list,
            };
        }

        /// <summary>{theme, description, item} (Abouts and Contacts).</summary>
        private static JsonObject WrapperItem(StoreData store, int moduleType, JsonNode item)
        {
            var module = store.Module(moduleType);
            return new JsonObject
            {
                ["id"] = module?["id"]?.DeepClone(),
                ["theme"] = Wire.Int(module?["theme"]) ?? 0,
                ["description"] = Wire.Str(module?["description"]) ?? "",
                ["item"] = item,
            };
        }

        // ------------------------------------------------------------------ services and promotions

        private static IResult ServiceCategoriesOf(StoreData st)
        {
            if (st.Services == null && st.ServiceCategories == null) return NoModule();
            var module = st.Module(Services);
            var categories = new JsonArray();
            foreach (var cat in st.ServiceCategories?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                var c = Wire.Clean(cat);
                c["count"] = ServicesIn(st, Wire.Str(cat["id"])).Count();
                categories.Add(c);
            }
            var loose = new JsonArray();
            foreach (var svc in ServicesIn(st, null)) loose.Add(ServiceOut(st, svc));
            return Wire.Ok(new JsonObject
            {
                ["id"] = module?["id"]?.DeepClone(),
                ["theme"] = Wire.Int(module?["theme"]) ?? 0,
                ["description"] = Wire.Str(module?["description"]) ?? "",
                ["categories"] = categories,
                ["services"] = loose,
            });
        }

        private static IResult ServiceCategory(StoreData st, string id)
        {
            var cat = StoreData.FindById(st.ServiceCategories, id);
            if (cat == null) return Wire.NotFound("Categoria non trovata");
            var w = Wrapper(st, Services, ServicesIn(st, id).Select(x => ServiceOut(st, x)));
            w["description"] = Wire.Str(cat["description"]) ?? Wire.Str(cat["name"]) ?? "";
            return Wire.Ok(w);
        }

        /// <summary>The services of a category, or (null) those without a category.</summary>
        private static IEnumerable<JsonObject> ServicesIn(StoreData st, string categoryId)
        {
            return st.Services?.OfType<JsonObject>().Where(s =>
            {
                var c = Wire.Str(s["category_id"]);
                return categoryId == null ? string.IsNullOrEmpty(c) || StoreData.FindById(st.ServiceCategories, c) == null : c == categoryId;
            }) ?? Enumerable.Empty<JsonObject>();
        }

        private static JsonObject ServiceOut(StoreData st, JsonObject service)
        {
            var o = Wire.Clean(service);
            var id = Wire.Str(service["id"]);
            var promoted = st.Promotions?.OfType<JsonObject>().Any(p => (p["promotionables"] as JsonArray)?.OfType<JsonObject>()
                .Any(r => Wire.Str(r["id"]) == id && Kind(Wire.Str(r["model_type"])) != "promotion") == true) == true;
            o["is_in_promotion"] = Wire.Bool(service["is_in_promotion"]) || promoted;
            if (o["gallery"] is not JsonArray) o["gallery"] = new JsonArray();
            return o;
        }

        private static JsonObject PromotionOut(StoreData st, JsonObject promotion, bool expand = true)
        {
            var o = Wire.Clean(promotion);
            var list = new JsonArray();
            if (expand)
            {
                foreach (var r in (promotion["promotionables"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                {
                    var found = FindBookable(st, Wire.Str(r["model_type"]), Wire.Str(r["id"]));
                    if (found != null) list.Add(found.Value.kind == "service" ? ServiceOut(st, found.Value.item) : PromotionOut(st, found.Value.item, expand: false));
                }
            }
            o["promotionables"] = list;
            return o;
        }

        /// <summary>The model_type's class name in lower case, e.g. "service" from App\Models\Service (null when missing).</summary>
        private static string Kind(string modelType)
        {
            if (string.IsNullOrEmpty(modelType)) return null;
            return modelType.Substring(modelType.LastIndexOf('\\') + 1).ToLowerInvariant();
        }

        private static (string kind, JsonObject item)? FindBookable(StoreData st, string modelType, string id)
        {
            if (string.IsNullOrEmpty(id)) return null;
            var kind = Kind(modelType);
            if (kind == "service")
                if (StoreData.FindById(st.Services, id) is { } s) return ("service", s);
            if (kind == "promotion")
                if (StoreData.FindById(st.Promotions, id) is { } p) return ("promotion", p);
            return null;
        }

        // ------------------------------------------------------------------ events and cards

        private static JsonObject EventOut(JsonObject ev, Customer customer)
        {
            var o = Wire.Clean(ev);
            o["subscribed"] = customer != null && customer.SubscribedEvents.Contains(Wire.Str(ev["id"]));
            return o;
        }

        private static IResult Subscribe(StoreData st, Call call, string id, bool subscribe)
        {
            if (call.Customer == null) return Wire.Unauthorized();
            var ev = StoreData.FindById(st.Events, id);
            if (ev == null) return Wire.NotFound("Evento non trovato");
            if (subscribe) call.Customer.SubscribedEvents.Add(id);
            else call.Customer.SubscribedEvents.Remove(id);
            return Wire.Ok(EventOut(ev, call.Customer));
        }

        private static JsonObject CardTypeOut(JsonObject cardType, Customer customer)
        {
            var o = Wire.Clean(cardType);
            var id = Wire.Str(cardType["id"]);
            var card = customer?.Cards.FirstOrDefault(c => Wire.Str(c["card_type_id"]) == id);
            JsonObject cardOut = null;
            if (card != null)
            {
                cardOut = Wire.Clean(card);
                if (cardOut["history"] is not JsonArray) cardOut["history"] = new JsonArray();
                if (cardOut["balance"] is JsonValue) cardOut["balance"] = Wire.Str(cardOut["balance"]);
            }
            o["card"] = cardOut;
            return o;
        }

        // ------------------------------------------------------------------ notifications

        private static IEnumerable<JsonObject> NotificationsOf(Customer customer, StoreData st)
        {
            return customer.Notifications
                .Where(n => Wire.Str(n["store_id"]) == null || Wire.Str(n["store_id"]) == st.Id)
                .OrderByDescending(n => Wire.TryParseDate(Wire.Str(n["created_at"]), out var d) ? d : DateTime.MinValue);
        }

        private static IResult Notification(StoreData st, Call call, string id, bool delete)
        {
            if (call.Customer == null) return Wire.Unauthorized();
            var n = NotificationsOf(call.Customer, st).FirstOrDefault(x => Wire.Str(x["id"]) == id);
            if (n == null) return Wire.NotFound("Notifica non trovata");
            if (delete)
            {
                call.Customer.Notifications.Remove(n);
                return Wire.Ok(Wire.Clean(n));
            }
            n["read"] = true;
            return Wire.Ok(Wire.Clean(n));
        }

        // ------------------------------------------------------------------ bookings

        private static IEnumerable<JsonObject> BookingsOf(Customer customer, StoreData st)
        {
            return customer.Bookings
                .Where(b => Wire.Str(b["store_id"]) == st.Id)
                .OrderBy(b => Wire.TryParseDate(Wire.Str(b["from"]), out var d) ? d : DateTime.MinValue);
        }

        private static JsonObject BookingOut(BackendState state, JsonObject booking)
        {
            var o = Wire.Clean(booking);
            var st = state.Store(Wire.Str(booking["store_id"]));
            JsonNode Out(JsonObject r)
            {
                var found = st == null ? null : FindBookable(st, Wire.Str(r["model_type"]), Wire.Str(r["id"]));
                if (found == null) return Wire.Clean(r);
                return found.Value.kind == "service" ? ServiceOut(st, found.Value.item) : PromotionOut(st, found.Value.item);
            }
            var list = new JsonArray();
            foreach (var r in (booking["bookables"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                list.Add(Out(r));
            o["bookables"] = list;
            // The booked item, singular, as a reference {model_type, id} expanded like bookables.
            if (booking["bookable"] is JsonObject one) o["bookable"] = Out(one);
            return o;
        }

        private static IResult PostBooking(BackendState state, StoreData st, Call call)
        {
            if (call.Customer == null) return Wire.Unauthorized();
            var body = call.Body;
            var errors = new Dictionary<string, List<string>>();

            var message = Wire.Str(body["message"]);
            if (string.IsNullOrWhiteSpace(message))
                Wire.AddError(errors, "message", "Il campo messaggio è obbligatorio.");

            var fromText = Wire.Str(body["from"]);
            DateTime from = default;
            if (string.IsNullOrWhiteSpace(fromText))
                Wire.AddError(errors, "from", "Il campo data è obbligatorio.");
            else if (!Wire.TryParseDate(fromText, out from))
                Wire.AddError(errors, "from", "La data non è valida.");

            var bookableId = Wire.Str(body["bookable_id"]);
            var bookableType = Wire.Str(body["bookable_type"]);
            (string kind, JsonObject item)? bookable = null;
            if (string.IsNullOrWhiteSpace(bookableId))
                Wire.AddError(errors, "bookable_id", "Il servizio da prenotare è obbligatorio.");
            else if ((bookable = FindBookable(st, bookableType, bookableId)) == null)
                Wire.AddError(errors, "bookable_id", "Il servizio selezionato non esiste.");
            else if (bookable.Value.item["show_booking"] != null && !Wire.Bool(bookable.Value.item["show_booking"]))
                Wire.AddError(errors, "bookable_id", "Il servizio selezionato non è prenotabile.");

            DateTime to = from.AddHours(1);

            if (errors.Count > 0) return Wire.Invalid(errors);

            var item = bookable!.Value.item;
            var booking = new JsonObject
            {
                ["id"] = state.NewId(),
                ["model_type"] = Wire.ModelBooking,
                ["store_id"] = st.Id,
                ["title"] = Wire.Str(item["title"]),
                ["from"] = Wire.FormatDate(from),
                ["to"] = Wire.FormatDate(to),
                ["message"] = message.Trim(),
                ["status"] = 1,
                ["created_at"] = Wire.FormatDate(DateTime.Now),
                ["bookables"] = new JsonArray
                {
                    new JsonObject
                    {
                        ["model_type"] = bookable.Value.kind == "service" ? Wire.ModelService : Wire.ModelPromotion,
                        ["id"] = Wire.Str(item["id"]),
                    },
                },
            };
            call.Customer.Bookings.Add(booking);
            return Wire.Ok(BookingOut(state, booking), 201);
        }

        private static IResult PostExpressBooking(BackendState state, StoreData st, Call call)
        {
            if (call.Customer == null) return Wire.Unauthorized();
            if (st.ExpressBookingItems == null) return NoModule();
            var body = call.Body;
            var errors = new Dictionary<string, List<string>>();

            var dateText = Wire.Str(body["date"]);
            DateTime date = default;
            if (string.IsNullOrWhiteSpace(dateText))
                Wire.AddError(errors, "date", "Il campo data è obbligatorio.");
            else if (!Wire.TryParseDate(dateText, out date))
                Wire.AddError(errors, "date", "La data non è valida.");

            var ids = new List<string>();
            if (body["items"] is JsonArray arr)
                foreach (var x in arr)
                    ids.Add(Wire.Str(x));
            var items = ids.Where(i => i != null).Distinct().Select(i => StoreData.FindById(st.ExpressBookingItems, i)).Where(i => i != null).ToList();
            if (items.Count == 0)
                Wire.AddError(errors, "items", "Seleziona almeno un elemento.");

            if (errors.Count > 0) return Wire.Invalid(errors);

            var message = Wire.Str(body["message"]);
            var record = new ExpressBookingRecord
            {
                Id = state.NewId(),
                CustomerId = call.Customer.Id,
                StoreId = st.Id,
                Date = date.Date,
                Message = message,
                ItemIds = items.Select(i => Wire.Str(i["id"])).ToList(),
                ItemTitles = items.Select(i => Wire.Str(i["title"])).ToList(),
            };
            state.ExpressBookings.Add(record);

            var outItems = new JsonArray();
            foreach (var i in items)
            {
                var o = Wire.Clean(i);
                o["is_selected"] = true;
                outItems.Add(o);
            }
            return Wire.Ok(new JsonObject
            {
                ["id"] = record.Id,
                ["model_type"] = "App\\Models\\ExpressBooking",
                ["message"] = message,
                ["date"] = Wire.FormatDate(record.Date),
                ["items"] = outItems,
            }, 201);
        }

        // ------------------------------------------------------------------ users

        private static JsonObject UserJson(BackendState state, Customer customer, string token)
        {
            var device = new JsonObject { ["id"] = "device-" + customer.Id, ["model_type"] = "App\\Models\\Device" };
            if (customer.Device != null)
                foreach (var key in new[] { "manufacturer", "device_name", "platform", "system_version", "idiom" })
                    if (customer.Device[key] != null) device[key] = customer.Device[key].DeepClone();
            device["jwt_token"] = token;
            device["push_token"] = customer.PushToken;

            var profile = Wire.Clean(customer.Profile ?? new JsonObject());
            Wire.Default(profile, "id", "profile-" + customer.Id);
            Wire.Default(profile, "model_type", "App\\Models\\Profile");
            Wire.Default(profile, "gender", "U");
            if (profile["contacts"] is not JsonArray) profile["contacts"] = new JsonArray();

            return new JsonObject
            {
                ["id"] = customer.Id,
                ["model_type"] = Wire.ModelUser,
                ["email"] = customer.Email,
                ["device"] = device,
                ["profile"] = profile,
                ["settings"] = new JsonObject
                {
                    ["id"] = "settings-" + customer.Id,
                    ["model_type"] = "App\\Models\\Settings",
                    ["language"] = customer.Language ?? "it-IT",
                    ["default_store"] = state.DefaultStore is { } d ? StoreFull(d) : null,
                },
            };
        }

        private static void TakeDevice(BackendState state, Customer customer, Call call)
        {
            if (call.Body["device"] is JsonObject device)
            {
                var copy = device.DeepClone().AsObject();
                copy.Remove("jwt_token");
                customer.Device = copy;
                var pt = Wire.Str(device["push_token"]);
                if (!string.IsNullOrWhiteSpace(pt)) state.RecordPushToken(pt.Trim(), customer);
            }
            if (call.PushToken != null) state.RecordPushToken(call.PushToken, customer);
        }

        private static IResult Login(BackendState state, Call call, string appId)
        {
            var email = Wire.Str(call.Body["email"])?.Trim();
            var password = Wire.Str(call.Body["password"]);
            var errors = new Dictionary<string, List<string>>();
            if (string.IsNullOrEmpty(email)) Wire.AddError(errors, "email", "Il campo email è obbligatorio.");
            if (string.IsNullOrEmpty(password)) Wire.AddError(errors, "password", "Il campo password è obbligatorio.");
            if (errors.Count > 0) return Wire.Invalid(errors);

            var customer = state.CustomerByEmail(email);
            if (customer == null || !string.Equals(customer.Password, password, StringComparison.Ordinal))
                return Wire.Error(401, "Dati di accesso errati");

            TakeDevice(state, customer, call);
            if (call.Language != null) customer.Language = call.Language;
            var token = state.IssueToken(customer);
            return Wire.Ok(UserJson(state, customer, token));
        }

        private static IResult Register(BackendState state, Call call, string appId)
        {
            var body = call.Body;
            var profileIn = body["profile"] as JsonObject ?? new JsonObject();
            var email = Wire.Str(body["email"])?.Trim();
            var password = Wire.Str(body["password"]);
            var firstName = Wire.Str(profileIn["first_name"])?.Trim();
            var lastName = Wire.Str(profileIn["last_name"])?.Trim();
            var errors = new Dictionary<string, List<string>>();

            if (string.IsNullOrEmpty(email)) Wire.AddError(errors, "email", "Il campo email è obbligatorio.");
            else if (!EmailPattern.IsMatch(email)) Wire.AddError(errors, "email", "L'indirizzo email non è valido.");
            else if (state.CustomerByEmail(email) != null) Wire.AddError(errors, "email", "L'indirizzo email è già stato utilizzato.");

            if (string.IsNullOrEmpty(password)) Wire.AddError(errors, "password", "Il campo password è obbligatorio.");
            else if (password.Length < 8) Wire.AddError(errors, "password", "La password deve contenere almeno 8 caratteri.");

            if (string.IsNullOrEmpty(firstName)) Wire.AddError(errors, "first_name", "Il campo nome è obbligatorio.");
            if (string.IsNullOrEmpty(lastName)) Wire.AddError(errors, "last_name", "Il campo cognome è obbligatorio.");

            // Privacy consents: [{"id":"1","value":true}, ...].
            var accepted = new HashSet<string>(StringComparer.Ordinal);
            if (body["privacies"] is JsonArray pa)
            {
                foreach (var po in pa.OfType<JsonObject>())
                    if (Wire.Bool(po["value"])) accepted.Add(Wire.Str(po["id"]));
            }
            foreach (var p in (state.Application["privacy"] as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                if (Wire.Bool(p["required"]) && !accepted.Contains(Wire.Str(p["id"])))
                    Wire.AddError(errors, "privacies", "È necessario accettare: " + (Wire.Str(p["text"]) ?? Wire.Str(p["name"])));
            }

            if (errors.Count > 0) return Wire.Invalid(errors);

            var profile = new JsonObject
            {
                ["model_type"] = "App\\Models\\Profile",
                ["first_name"] = firstName,
                ["last_name"] = lastName,
                ["gender"] = Gender(profileIn["gender"]),
            };
            var birthdayText = Wire.Str(profileIn["birthday"]);
            if (birthdayText != null && Wire.TryParseDate(birthdayText, out var birthday)) profile["birthday"] = Wire.FormatDate(birthday);
            if (profileIn["location"] is JsonObject loc) profile["location"] = loc.DeepClone();

            var customer = new Customer
            {
                Id = state.NewId(),
                Email = email,
                Password = password,
                Profile = profile,
                Language = call.Language ?? "it-IT",
            };
            profile["id"] = "profile-" + customer.Id;
            state.Customers.Add(customer);
            TakeDevice(state, customer, call);
            var token = state.IssueToken(customer);
            return Wire.Ok(UserJson(state, customer, token), 201);
        }

        /// <summary>"M"/"F"/"O" as sent; anything else (or nothing) is "U".</summary>
        private static string Gender(JsonNode node)
        {
            var s = Wire.Str(node);
            return s == "M" || s == "F" || s == "O" ? s : "U";
        }

        private static IResult Logout(BackendState state, Call call)
        {
            if (call.Token != null && state.Tokens.Remove(call.Token, out var customerId))
            {
                var customer = state.FindCustomer(customerId);
                if (customer != null) customer.PushToken = null;
            }
            return Wire.Ok(null);
        }

        private static IResult User(BackendState state, Call call, string appId)
        {
            if (call.Customer == null) return Wire.Unauthorized();
            return Wire.Ok(UserJson(state, call.Customer, call.Token));
        }

        // ------------------------------------------------------------------ web page

        private static IResult PasswordResetPage(BackendState state, string appId, bool sent)
        {
            string name;
            lock (state.Sync) name = appId == state.AppId ? Wire.Str(state.Application["name"]) : null;
            if (name == null)
                return Results.Content("<!DOCTYPE html><html lang=\"it\"><head><meta charset=\"utf-8\"><title>Non trovato</title></head><body><h1>Applicazione non trovata</h1></body></html>",
                    "text/html; charset=utf-8", System.Text.Encoding.UTF8, 404);
            var enc = WebUtility.HtmlEncode(name);
            var content = sent
                ? "<p>Se l'indirizzo è registrato, riceverai un'email con il link per reimpostare la password.</p>"
                : "<form method=\"post\"><label>Email <input type=\"email\" name=\"email\" required></label> <button type=\"submit\">Invia link</button></form>";
            var html = "<!DOCTYPE html><html lang=\"it\"><head><meta charset=\"utf-8\"><meta name=\"viewport\" content=\"width=device-width\">" +
                       $"<title>Reimposta la password - {enc}</title></head><body><h1>Reimposta la password</h1><p>{enc}</p>{content}</body></html>";
            return Results.Content(html, "text/html; charset=utf-8", System.Text.Encoding.UTF8, 200);
        }
    }
}
