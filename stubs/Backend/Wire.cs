// Stand-in for the app's REST backend: helpers for the wire form (envelope, errors, dates, JSON values).
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Backend
{
    /// <summary>Wire conventions of the API contract: envelope with "success" as a JSON boolean,
    /// Laravel-style 422, dates "yyyy-MM-dd HH:mm:ss", model_type values.</summary>
    public static class Wire
    {
        public const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        public const string ModelApplication = "App\\Models\\Application";
        public const string ModelStore = "App\\Models\\Store";
        public const string ModelImage = "App\\Models\\Media";
        public const string ModelService = "App\\Models\\Service";
        public const string ModelPromotion = "App\\Models\\Promotion";
        public const string ModelBooking = "App\\Models\\Reservation";
        public const string ModelUser = "App\\Models\\User";

        /// <summary>Keys kept in the state that are never sent.</summary>
        private static readonly string[] InternalKeys = { "category_id", "store_id", "card_type_id", "password" };

        public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            WriteIndented = false,
        };

        // ------------------------------------------------------------------ responses

        private static IResult Json(JsonNode body, int status)
        {
            return Results.Content(body.ToJsonString(JsonOptions), "application/json; charset=utf-8", System.Text.Encoding.UTF8, status);
        }

        /// <summary>{"success":true,"data":data}; with a null data, just {"success":true}.</summary>
        public static IResult Ok(JsonNode data, int status = 200)
        {
            var body = new JsonObject { ["success"] = true };
            if (data != null) body["data"] = data;
            return Json(body, status);
        }

        /// <summary>{"success":false,"messages":[...]}</summary>
        public static IResult Error(int status, params string[] messages)
        {
            return Json(ErrorBody(messages), status);
        }

        public static JsonObject ErrorBody(params string[] messages)
        {
            var list = new JsonArray();
            foreach (var m in messages) list.Add(m);
            return new JsonObject { ["success"] = false, ["messages"] = list };
        }

        public static IResult NotFound(string what = null)
        {
            return Error(404, what ?? "Elemento non trovato");
        }

        public static IResult Unauthorized()
        {
            return Error(401, "Non autenticato: effettua l'accesso");
        }

        /// <summary>422 {"message":"The given data was invalid.","errors":{field:[...]}}</summary>
        public static IResult Invalid(Dictionary<string, List<string>> errors)
        {
            var obj = new JsonObject();
            foreach (var e in errors)
            {
                var list = new JsonArray();
                foreach (var m in e.Value) list.Add(m);
                obj[e.Key] = list;
            }
            return Json(new JsonObject { ["message"] = "The given data was invalid.", ["errors"] = obj }, 422);
        }

        public static void AddError(Dictionary<string, List<string>> errors, string field, string message)
        {
            if (!errors.TryGetValue(field, out var list)) errors[field] = list = new List<string>();
            list.Add(message);
        }

        // ------------------------------------------------------------------ values

        /// <summary>The value as a string (numbers and booleans too), or null.</summary>
        public static string Str(JsonNode node)
        {
            if (node is not JsonValue v) return null;
            if (v.TryGetValue<string>(out var s)) return s;
            if (v.TryGetValue<JsonElement>(out var el))
            {
                switch (el.ValueKind)
                {
                    case JsonValueKind.String: return el.GetString();
                    case JsonValueKind.Number: return el.GetRawText();
                    case JsonValueKind.True: return "true";
                    case JsonValueKind.False: return "false";
                    default: return null;
                }
            }
            if (v.TryGetValue<bool>(out var b)) return b ? "true" : "false";
            return Convert.ToString(v.GetValue<object>(), CultureInfo.InvariantCulture);
        }

        public static int? Int(JsonNode node)
        {
            var s = Str(node);
            if (s == null) return null;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) return i;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return (int)d;
            return null;
        }

        /// <summary>true for true, 1, "1", "true", "on", "yes".</summary>
        public static bool Bool(JsonNode node)
        {
            var s = Str(node);
            if (s == null) return false;
            s = s.Trim().ToLowerInvariant();
            return s == "true" || s == "1" || s == "on" || s == "yes";
        }

        /// <summary>Sets key to value when the object lacks it (or has null).</summary>
        public static void Default(JsonObject obj, string key, JsonNode value)
        {
            if (obj[key] == null) obj[key] = value;
        }

        /// <summary>A deep copy without the internal keys, ready to be sent.</summary>
        public static JsonObject Clean(JsonObject obj)
        {
            var copy = obj.DeepClone().AsObject();
            foreach (var k in InternalKeys) copy.Remove(k);
            return copy;
        }

        public static string FormatDate(DateTime date)
        {
            return date.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>Reads "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd", ISO 8601 (a zone is converted to local time).</summary>
        public static bool TryParseDate(string text, out DateTime date)
        {
            date = default;
            if (string.IsNullOrWhiteSpace(text)) return false;
            text = text.Trim();
            string[] formats = { DateFormat, "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm" };
            if (DateTime.TryParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out date))
                return true;
            if (DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var dto))
            {
                var hasZone = text.EndsWith("Z", StringComparison.OrdinalIgnoreCase) || System.Text.RegularExpressions.Regex.IsMatch(text, @"[+-]\d\d:?\d\d$");
                date = hasZone ? dto.LocalDateTime : dto.DateTime;
                return true;
            }
            return false;
        }
    }
}
