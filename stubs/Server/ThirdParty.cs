// Stand-in for the third-party web services the app calls by address, answered on the same server once
// HEALTHBOOKING_WEB replaces their scheme and host (the paths stay): Google Places autocomplete, find-place
// and nearby search, Google Directions, PredictHQ events, travel-advisory.info, the entry-requirements
// service, and the blob storage the app loads pictures from. Answers are computed from the Store's places,
// countries and events, in the JSON shape each caller reads.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System.Globalization;
using System.Text;

namespace HealthBooking.Server;

/// <summary>
/// Each handler answers one service path from the Store's places, countries, events and images,
/// with no outside call, and packs its result into the JSON shape that caller reads. Point and Find
/// resolve the free-text locations and names that several handlers share.
/// </summary>
public static class ThirdParty
{
    static IResult Json(object o) => Results.Text(JsonConvert.SerializeObject(o), "application/json");

    /// <summary>Position of text in the place's description, ignoring case and accents; -1 if absent.</summary>
    static int Find(string description, string text) =>
        CultureInfo.InvariantCulture.CompareInfo.IndexOf(description, text.Trim(), CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace);

    static string Describe(Place p) => string.IsNullOrEmpty(p.Address) ? p.Name : p.Name + ", " + p.Address;

    /// <summary>"lat,lng" (also with decimal commas, "38,7,-9,1") or the name of a known place.</summary>
    static bool Point(Store store, string text, out double lat, out double lng)
    {
        lat = lng = 0;
        if (string.IsNullOrWhiteSpace(text)) return false;
        var parts = text.Split(',');
        if (parts.Length == 4) parts = [parts[0] + "." + parts[1], parts[2] + "." + parts[3]];
        if (parts.Length == 2 && double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out lat)
                              && double.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out lng)) return true;
        var place = store.Places.FirstOrDefault(p => Find(Describe(p), text) >= 0);
        if (place == null) return false;
        (lat, lng) = (place.Lat, place.Lng);
        return true;
    }

    /// <summary>Google's encoded polyline: each coordinate as a 1e-5 delta in 5-bit chunks offset by 63.</summary>
    static string Polyline(IEnumerable<(double lat, double lng)> points)
    {
        var sb = new StringBuilder();
        long lastLat = 0, lastLng = 0;
        void Put(long v) { v = v < 0 ? ~(v << 1) : v << 1; for (; v >= 0x20; v >>= 5) sb.Append((char)((0x20 | (v & 0x1f)) + 63)); sb.Append((char)(v + 63)); }
        foreach (var (lat, lng) in points)
        {
            long la = (long)Math.Round(lat * 1e5), ln = (long)Math.Round(lng * 1e5);
            Put(la - lastLat); Put(ln - lastLng);
            (lastLat, lastLng) = (la, ln);
        }
        return sb.ToString();
    }

    static object PlaceResult(Place p) => new
    {
        id = p.Id, place_id = p.Id, name = p.Name, vicinity = p.Address, types = p.Types, rating = p.Rating, icon = "",
        geometry = new { location = new { lat = p.Lat, lng = p.Lng } },
        opening_hours = p.Hours == null ? null : new { open_now = DateTime.Now.Hour >= p.Hours[0] && DateTime.Now.Hour < p.Hours[1] }
    };

    static object Advice(string item, Dictionary<string, object> data) => new
    {
        api_status = new
        {
            request = new { item },
            reply = data.Count > 0
                ? new { cache = "live", code = 200, status = "ok", note = "The api works, we have the data.", count = data.Count }
                : new { cache = "live", code = 404, status = "error", note = $"No data for '{item}'.", count = 0 }
        },
        data
    };

    public static void Map(WebApplication app, Store store)
    {
        // Google Places autocomplete: places whose name matches the input.
        app.MapGet("/maps/api/place/autocomplete/json", (HttpRequest r) =>
        {
            string input = r.Query["input"];
            if (string.IsNullOrWhiteSpace(input)) return Json(new { status = "INVALID_REQUEST", error_message = "Missing the input parameter.", predictions = Array.Empty<object>() });
            var predictions = store.Places.Select(p => (p, at: Find(p.Name, input))).Where(x => x.at >= 0).Select(x =>
            {
                string description = Describe(x.p);
                int offset = 0;
                var terms = description.Split(", ").Select(t => { var term = new { offset, value = t }; offset += t.Length + 2; return term; });
                return new
                {
                    id = x.p.Id, place_id = x.p.Id, reference = x.p.Id, description, types = x.p.Types, terms,
                    matched_substrings = new[] { new { offset = x.at, length = input.Trim().Length } }
                };
            }).ToList();
            return Json(new { status = predictions.Count > 0 ? "OK" : "ZERO_RESULTS", predictions });
        });

        // Google Places find-place-from-text: matching places, nearest to the location bias first.
        app.MapGet("/maps/api/place/findplacefromtext/json", (HttpRequest r) =>
        {
            string input = r.Query["input"], bias = r.Query["locationbias"];
            if (string.IsNullOrWhiteSpace(input)) return Json(new { status = "INVALID_REQUEST", error_message = "Missing the input parameter.", candidates = Array.Empty<object>() });
            bool biased = Point(store, bias?[(Math.Max(bias.LastIndexOf('@'), bias.IndexOf(':')) + 1)..], out double lat, out double lng);
            var candidates = store.Places.Where(p => Find(Describe(p), input) >= 0)
                .OrderBy(p => biased ? Store.Km(lat, lng, p.Lat, p.Lng) : 0)
                .Select(p => new { formatted_address = Describe(p), name = p.Name, place_id = p.Id, geometry = new { location = new { lat = p.Lat, lng = p.Lng } } })
                .ToList();
            return Json(new { status = candidates.Count > 0 ? "OK" : "ZERO_RESULTS", candidates });
        });

        // Google Places nearby search: places of the keyword's type (or name) within the radius in metres.
        app.MapGet("/maps/api/place/nearbysearch/json", (HttpRequest r) =>
        {
            string keyword = r.Query["keyword"].ToString() is { Length: > 0 } k ? k : r.Query["type"];
            if (!Point(store, r.Query["location"], out double lat, out double lng) || !double.TryParse(r.Query["radius"], CultureInfo.InvariantCulture, out double radius))
                return Json(new { status = "INVALID_REQUEST", error_message = "location and radius are required.", results = Array.Empty<object>() });
            var results = store.Places
                .Where(p => string.IsNullOrEmpty(keyword) || p.Types.Contains(keyword, StringComparer.OrdinalIgnoreCase) || Find(p.Name, keyword) >= 0)
                .Where(p => Store.Km(lat, lng, p.Lat, p.Lng) * 1000 <= radius)
                .OrderBy(p => Store.Km(lat, lng, p.Lat, p.Lng)).Select(PlaceResult).ToList();
            return Json(new { status = results.Count > 0 ? "OK" : "ZERO_RESULTS", results });
        });

        // Google Directions: a driving route on the straight line between origin and destination.
        app.MapGet("/maps/api/directions/json", (HttpRequest r) =>
        {
            if (!Point(store, r.Query["origin"], out double lat1, out double lng1) || !Point(store, r.Query["destination"], out double lat2, out double lng2))
                return Json(new { status = "NOT_FOUND", routes = Array.Empty<object>() });
            double km = Store.Km(lat1, lng1, lat2, lng2);
            // The route is a straight line cut into at most 50 pieces, whereas Google Directions
            // follows roads, so distance here is the great-circle distance rather than a driving
            // distance.
            int n = Math.Clamp((int)(km / 0.5), 1, 50);
            string points = Polyline(Enumerable.Range(0, n + 1).Select(i => (lat1 + (lat2 - lat1) * i / n, lng1 + (lng2 - lng1) * i / n)));
            // Travel time assumes a fixed 40 km/h with no traffic, unlike Google, which times the
            // actual road route.
            int seconds = (int)(km / 40 * 3600);
            var distance = new { text = km.ToString("0.0", CultureInfo.InvariantCulture) + " km", value = (int)(km * 1000) };
            var duration = new { text = Math.Max(1, seconds / 60) + " mins", value = seconds };
            object start = new { lat = lat1, lng = lng1 }, end = new { lat = lat2, lng = lng2 };
            return Json(new
            {
                status = "OK",
                routes = new[] { new
                {
                    summary = "", warnings = Array.Empty<string>(), overview_polyline = new { points },
                    bounds = new { northeast = new { lat = Math.Max(lat1, lat2), lng = Math.Max(lng1, lng2) }, southwest = new { lat = Math.Min(lat1, lat2), lng = Math.Min(lng1, lng2) } },
                    legs = new[] { new
                    {
                        distance, duration, start_location = start, end_location = end,
                        start_address = r.Query["origin"].ToString(), end_address = r.Query["destination"].ToString(),
                        steps = new[] { new { distance, duration, start_location = start, end_location = end, polyline = new { points }, travel_mode = "DRIVING" } }
                    } }
                } }
            });
        });

        // PredictHQ events by category (comma-separated) and country.
        app.MapGet("/v1/events", (HttpRequest r) =>
        {
            var categories = r.Query["category"].ToString().Split(',', StringSplitOptions.RemoveEmptyEntries);
            string country = r.Query["country"];
            var results = store.Events
                .Where(e => (categories.Length == 0 || categories.Contains(e.Category)) && (string.IsNullOrEmpty(country) || Store.SameText(e.Country, country)))
                .Select(e =>
                {
                    var start = DateTime.Today.AddDays(-e.DaysAgo).ToUniversalTime();
                    return new
                    {
                        relevance = e.Relevance, id = e.Id, title = e.Title, description = e.Description, category = e.Category,
                        labels = e.Labels, rank = e.Rank, local_rank = e.Rank, duration = e.Days * 86400, start, end = start.AddDays(e.Days),
                        updated = start, first_seen = start, timezone = "UTC", location = new[] { e.Lng, e.Lat }, scope = "region",
                        country = e.Country, state = "active"
                    };
                }).ToList();
            // Every match comes back in one page with no next link, unlike PredictHQ, which pages
            // large result sets.
            return Json(new { count = results.Count, overflow = false, next = (string)null, previous = (string)null, results });
        });

        // travel-advisory.info: the advisory of one country, or of all without countrycode.
        app.MapGet("/api", (HttpRequest r) =>
        {
            string code = r.Query["countrycode"];
            return Json(Advice(code, store.Countries.Where(c => string.IsNullOrEmpty(code) || Store.SameText(c.Code, code))
                .ToDictionary(c => c.Code, c => (object)new { iso_alpha2 = c.Code, name = c.Name, continent = c.Continent, advisory = c.Advisory })));
        });

        // Entry requirements from ORIGIN to DEST (".../entry-requirements/ORIGIN-DEST"), in the travel-advisory shape.
        app.MapGet("/v2/entry-requirements/{route}", (string route) =>
        {
            var codes = route.Split('-');
            var c = store.Countries.FirstOrDefault(x => codes.Length == 2 && Store.SameText(x.Code, codes[1]));
            var rule = c?.Entry.FirstOrDefault(e => e.From.Any(f => f == "*" || Store.SameText(f, codes[0])));
            var data = new Dictionary<string, object>();
            if (rule != null)
                data[c.Code] = new
                {
                    iso_alpha2 = c.Code, name = c.Name, continent = c.Continent,
                    advisory = new { score = c.Advisory?.score ?? 0, sources_active = 1, message = rule.Text, updated = DateTime.Today.ToString("yyyy-MM-dd"), source = "entry requirements" }
                };
            return Json(Advice(route, data));
        });

        // Blob storage: any other GET whose last path segment names a stored image, or a user with a photo.
        app.MapFallback("{**path}", (HttpRequest r) =>
        {
            string key = r.Path.Value?.TrimEnd('/').Split('/').Last() ?? "";
            lock (store)
            {
                var bytes = store.Images.GetValueOrDefault(key) ?? (store.User(key) is User u ? store.Images.GetValueOrDefault(u.Image ?? "") : null);
                return HttpMethods.IsGet(r.Method) && bytes != null ? Results.Bytes(bytes, "image/png") : Results.NotFound();
            }
        });
    }
}
