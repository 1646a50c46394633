// Stand-in for the HealthBooking backend that BaseEntityBroker addresses (every route under /api/ that a
// broker in HealthBooking/src/DAL/Brokerage names), answering in the ResponsePackage envelope
// {data, success, message, code} with the ResponseCode each manager takes as success. The work is done on
// the Store; business outcomes travel in data.ResponseCode (HBOperationCodes), malformed requests in the
// envelope code (ServicesResponseCodes). Payments/CreatePurchase is a billing service: it answers unpaid (the
// card declined) unless a test's own call sets ReplacementServer.Pays.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;
using System.Text;

namespace HealthBooking.Server;

/// <summary>An envelope-level failure: data null and a non-zero code.</summary>
public record Fail(int Code, string Message);

/// <summary>
/// Serves the backend's routes on one WebApplication around a single Store. Every route mapped in
/// this class works on the store under a lock on it, so concurrent requests reach the store one at
/// a time, and a handler sees no change made by another while it runs.
/// </summary>
public static class ReplacementServer
{
    /// <summary>
    /// Build uses this address when it is given none, and the server's Program.cs falls back to it
    /// as well.
    /// </summary>
    public const string DefaultUrl = "http://localhost:51340";
    /// <summary>Whether the billing service takes the card tokens (Payments/CreatePurchase); only a test's own call sets it.</summary>
    public static bool Pays;

    /// <summary>
    /// Loads the Store from seedFile, or from seed.json beside the built binaries. It maps the
    /// backend routes and then ThirdParty's onto the same app and store. It returns the app without
    /// starting it, so the caller runs it (Program.cs calls Run). Logging providers are cleared, so
    /// requests print nothing.
    /// </summary>
    public static WebApplication Build(string url = DefaultUrl, string seedFile = null)
    {
        var store = Store.Load(seedFile ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
        builder.WebHost.UseUrls(url);
        builder.Logging.ClearProviders();
        var app = builder.Build();
        MapBackend(app, store);
        ThirdParty.Map(app, store);
        return app;
    }

    // ---- helpers -------------------------------------------------------------------------------

    static string Envelope(object result) => JsonConvert.SerializeObject(result is Fail f
        ? new { data = (object)null, success = false, message = f.Message, code = f.Code }
        : new { data = result, success = true, message = "OK", code = 0 });

    /// <summary>
    /// A business outcome goes inside data, so Envelope still reports success. Code(2, "User not
    /// found.") is sent as {data:{ResponseCode:2, ResponseMessage:...}, success:true, message:"OK",
    /// code:0}. Only a Fail gives success false and data null.
    /// </summary>
    static object Code(int code, string message) => new { ResponseCode = code, ResponseMessage = message };

    /// <summary>
    /// Looks a field up by name ignoring case, so "email" and "Email" read the same property. A
    /// missing field or a JSON null gives default(T), that is null, 0 or false, and the optional
    /// fields fall back on this throughout.
    /// </summary>
    static T V<T>(this JObject j, string name) =>
        j.GetValue(name, StringComparison.OrdinalIgnoreCase) is JToken t && t.Type != JTokenType.Null ? t.ToObject<T>() : default;

    static string S(this JObject j, string name) => j.V<string>(name);

    /// <summary>
    /// A stored password is the upper-case hex SHA-256 of its UTF-8 text, and a null password
    /// hashes as the empty string. Login compares this digest with PasswordHash, not the texts.
    /// </summary>
    static string Hash(string password) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(password ?? "")));

    /// <summary>
    /// Only a UTC time is converted to the server's local time; a Local or Unspecified one is taken
    /// as it stands. Dates from requests pass through here before they are compared with slot
    /// times.
    /// </summary>
    static DateTime Local(DateTime d) => d.Kind == DateTimeKind.Utc ? d.ToLocalTime() : d;

    /// <summary>A FilterData {LowerValue, UpperValue} as a closed range; absent means no limit.</summary>
    static bool In(JObject range, double value) =>
        range == null || (value >= range.V<int>("LowerValue") && value <= range.V<int>("UpperValue"));

    /// <summary>
    /// Maps a JSON POST under /api/. The whole body is read, and an empty or blank body becomes an
    /// empty object, so every field reads as default. A body that is not JSON is answered with a
    /// Fail of code -1 that carries the parser's message.
    /// </summary>
    static void Post(WebApplication app, Store store, string route, Func<JObject, object> handler) =>
        app.MapPost("/api/" + route, async (HttpRequest req) =>
        {
            string body = await new StreamReader(req.Body).ReadToEndAsync();
            JObject j;
            try { j = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body); }
            catch (JsonException e) { return Results.Text(Envelope(new Fail(-1, e.Message)), "application/json"); }
            // Reading and parsing happen before the lock, so the lock covers only the handler's
            // work on the store and Envelope.
            lock (store) return Results.Text(Envelope(handler(j)), "application/json");
        });

    /// <summary>
    /// Maps a multipart upload, which needs a non-empty file field named file and a non-empty id
    /// field. A missing form or file gives Fail 9 and a missing id gives Fail 10; both are envelope
    /// failures, not ResponseCodes. The file is copied into memory before the lock is taken.
    /// </summary>
    static void Upload(WebApplication app, Store store, string route, Func<string, byte[], object> handler) =>
        app.MapPost("/api/" + route, async (HttpRequest req) =>
        {
            if (!req.HasFormContentType) return Results.Text(Envelope(new Fail(9, "A multipart form is expected.")), "application/json");
            var form = await req.ReadFormAsync();
            var file = form.Files.GetFile("file");
            if (file == null || file.Length == 0) return Results.Text(Envelope(new Fail(9, "No file.")), "application/json");
            if (string.IsNullOrEmpty(form["id"])) return Results.Text(Envelope(new Fail(10, "No id.")), "application/json");
            using var bytes = new MemoryStream();
            await file.CopyToAsync(bytes);
            lock (store) return Results.Text(Envelope(handler(form["id"], bytes.ToArray())), "application/json");
        });

    // ---- shapes --------------------------------------------------------------------------------

    static object UserDetails(User u) => new
    {
        u.Id, u.Email, u.Image, u.Name, u.Gender, u.Birthday, u.Country, u.Languages, u.PhoneNumber,
        u.WantsPushNotifications, u.NIF, u.PaymentMethod, u.Favorites
    };

    /// <summary>
    /// Gives the user a new token at each sign-in, replacing the previous one, and answers
    /// ResponseCode 0 with that token and the profile. UserDetails leaves out PasswordHash and
    /// Token.
    /// </summary>
    static object SignedIn(User u)
    {
        u.Token = Store.NewId();
        return new { ResponseCode = 0, ResponseMessage = "OK", SecurityToken = u.Token, UserLoginDetails = UserDetails(u) };
    }

    /// <summary>
    /// Builds one search hit: the doctor's public fields plus one slot. Comments here is the number
    /// of comments, not the list. Slot is null when a caller finds no free slot, as
    /// GetFavoriteDetails can.
    /// </summary>
    static object SlotSearch(Doctor d, Slot s) => new
    {
        DoctorID = d.Id, d.Name, d.Image, Specialty = d.Specialization, d.Languages, d.Rating, Comments = d.Comments.Count, Slot = s
    };

    // ---- routes --------------------------------------------------------------------------------

    static void MapBackend(WebApplication app, Store store)
    {
        // Patients: registration and login (ResponseCode 0 is success for all three).
        Post(app, store, "Authentication/Register", j =>
        {
            // The e-mail is trimmed and the password is not. A missing field gives code 15, and an
            // e-mail that Store.SameText matches to an existing one gives code 1. Otherwise the
            // new user is added and signed in at once, so registering returns a token just as
            // login does.
            string email = j.S("email")?.Trim(), password = j.S("password");
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(password)) return Code(15, "E-mail and password are required.");
            if (store.Users.Any(u => Store.SameText(u.Email, email))) return Code(1, "The e-mail is already registered.");
            var user = new User { Id = Store.NewId(), Email = email, PasswordHash = Hash(password) };
            store.Users.Add(user);
            return SignedIn(user);
        });

        // Both patient logins use this. It gives code 2 when no user has the e-mail, 3 when the
        // password's digest differs, and otherwise a fresh token through SignedIn. The e-mail is
        // not trimmed here, unlike at registration.
        object Login(string email, string password)
        {
            var user = store.Users.FirstOrDefault(u => Store.SameText(u.Email, email));
            if (user == null) return Code(2, "User not found.");
            return user.PasswordHash == Hash(password) ? SignedIn(user) : Code(3, "Wrong credentials.");
        }
        // A social login may carry its secret in socialComminitySecurityCode instead of password.
        Post(app, store, "Authentication/Login", j =>
            Login(j.S("email"), string.IsNullOrEmpty(j.S("password")) ? j.S("socialComminitySecurityCode") : j.S("password")));
        // QuickLogin takes only Password and has no fallback to the social secret. Its capitalised
        // field names read the same as lower-case ones because V ignores case.
        Post(app, store, "Authentication/QuickLogin", j => Login(j.S("Email"), j.S("Password")));

        // Doctors sign in apart from patients: code 48 for an unknown e-mail, 49 for a wrong
        // password. Availability lists every slot of the doctor in start order, free or taken, and
        // History lists the appointments held in those slots.
        Post(app, store, "DoctorAuthentication/Login", j =>
        {
            var d = store.Doctors.FirstOrDefault(x => Store.SameText(x.Email, j.S("Email")));
            if (d == null) return Code(48, "Doctor not found.");
            if (d.PasswordHash != Hash(j.S("Password"))) return Code(49, "Wrong credentials.");
            d.Token = Store.NewId();
            var slots = store.Slots.Where(s => s.DoctorId == d.Id).OrderBy(s => s.DateStart).ToList();
            return new
            {
                ResponseCode = 0, ResponseMessage = "OK", SecurityToken = d.Token,
                DoctorLoginDetails = new
                {
                    d.Id, d.Email, d.DateCreation, ConfirmationToken = "", d.Image, d.Name, d.Gender, d.Birthday, d.Country,
                    d.Languages, d.PhoneNumber, d.WantsPushNotifications, Timestamp = d.DateCreation, d.NIF,
                    History = slots.Where(s => s.Appointment != null).Select(s => s.Appointment), d.Specialization,
                    Availability = slots, d.Workplaces, d.Experience, d.Comments, d.Rating, d.Credentials,
                    d.CredentialsValidated, SecurityToken = d.Token
                }
            };
        });

        // No mail is sent; the message is only added to store.Outbox. This route answers 110 on
        // success and 111 for an unknown e-mail, while the doctors' route below uses 103 and 104.
        Post(app, store, "User/SendForgotPasswordEmail", j =>
        {
            var u = store.Users.FirstOrDefault(x => Store.SameText(x.Email, j.S("Email")));
            if (u == null) return Code(111, "No account with this e-mail.");
            store.Outbox.Add(new Mail { To = u.Email, Subject = "Reset your HealthBooking password" });
            return Code(110, "E-mail sent.");
        });
        Post(app, store, "DoctorAuthentication/SendForgotPasswordEmail", j =>
        {
            var d = store.Doctors.FirstOrDefault(x => Store.SameText(x.Email, j.S("Email")));
            if (d == null) return Code(104, "No doctor with this e-mail.");
            store.Outbox.Add(new Mail { To = d.Email, Subject = "Reset your HealthBooking password" });
            return Code(103, "E-mail sent.");
        });

        // Patient profile and photo.
        app.MapGet("/api/User/GetUser/{id}", (string id) =>
        {
            // A GET route does not pass through Post, so it takes the store lock itself. An
            // unknown id is an envelope failure (Fail 8), not a ResponseCode.
            lock (store)
            {
                var u = store.User(id);
                return Results.Text(Envelope(u == null ? new Fail(8, "User not found.") : new { user = UserDetails(u) }), "application/json");
            }
        });
        // NIF must be empty or exactly nine digits, or the answer is code 164: "123456789" passes,
        // while "12345678" and "12345678A" fail. Absent text fields keep their stored values, but
        // NIF takes the value sent. Success is 16 and an unknown user is 18.
        Post(app, store, "User/Update", j =>
        {
            var u = store.User(j.S("Id"));
            if (u == null) return Code(18, "User not found.");
            string nif = j.S("NIF");
            if (!string.IsNullOrEmpty(nif) && !(nif.Length == 9 && nif.All(char.IsDigit))) return Code(164, "The NIF must have 9 digits.");
            u.Name = j.S("Name") ?? u.Name; u.Gender = j.V<int>("Gender"); u.Birthday = j.V<long>("Birthday");
            u.Country = j.S("Country") ?? u.Country; u.Languages = j.V<string[]>("Languages") ?? u.Languages;
            u.PhoneNumber = j.S("PhoneNumber") ?? u.PhoneNumber; u.NIF = nif; u.PaymentMethod = j.V<int>("PaymentMethod").ToString();
            return Code(16, "Profile updated.");
        });
        // One photo upload serves the patient's and the doctor's: the bytes are stored under a new id, the owner's Image.
        object Photo(byte[] bytes, Action<string> setImage, int code)
        {
            // Each upload stores the bytes under a new id and points the owner's Image at that id.
            // The bytes that Image named before stay in store.Images, so the images route still
            // serves them.
            string image = Store.NewId();
            store.Images[image] = bytes;
            setImage(image);
            return new { ResponseCode = code, ResponseMessage = "Photo stored.", ImagePath = image };
        }
        // A user's upload answers 16, or 18 for an unknown id. The doctor's route further down
        // answers 71, or 33 for an unknown id.
        Upload(app, store, "User/UploadImage", (id, bytes) => store.User(id) is User u ? Photo(bytes, i => u.Image = i, 16) : Code(18, "User not found."));
        // Sends the photo's bytes inside the JSON, which Json.NET writes as a base64 string, with
        // code 50. A user whose Image is unset, or names no stored bytes, gets the envelope
        // failure Fail 23. The ?? "" keeps a null key away from TryGetValue, which would throw on
        // one.
        Post(app, store, "User/DownloadImage", j =>
        {
            var u = store.User(j.S("UserId"));
            if (u == null) return Code(18, "User not found.");
            return store.Images.TryGetValue(u.Image ?? "", out var bytes)
                ? new { ResponseCode = 50, ResponseMessage = "OK", Image = bytes }
                : new Fail(23, "The user has no photo.");
        });

        // Favourites, of doctors and of services alike (a service is kept as a doctor without slots).
        Post(app, store, "User/ToggleFavorite", j =>
        {
            // Flips one favourite. RemoveAll returns how many entries it removed, so 0 means the
            // doctor was not a favourite. In that case the doctor is added with the sent address,
            // or "", and IsFavorite is true; a second call removes the entry and gives false.
            // Services are found as well, through DoctorOrService.
            var u = store.User(j.S("userId"));
            var d = store.DoctorOrService(j.S("doctorId"));
            if (u == null || d == null) return Code(25, "User or doctor not found.");
            bool isFavorite = u.Favorites.RemoveAll(f => f.DoctorId == d.Id) == 0;
            if (isFavorite) u.Favorites.Add(new Favorite { DoctorId = d.Id, Location = j.S("address") ?? "" });
            return new { ResponseCode = 26, ResponseMessage = "OK", IsFavorite = isFavorite, u.Favorites };
        });
        Post(app, store, "User/RemoveFavorites", j =>
        {
            var u = store.User(j.S("userId"));
            if (u == null) return Code(25, "User not found.");
            // A missing doctorIds removes nothing and still answers 26 with the current list.
            var ids = j.V<string[]>("doctorIds") ?? [];
            u.Favorites.RemoveAll(f => ids.Contains(f.DoctorId));
            return new { ResponseCode = 26, ResponseMessage = "OK", u.Favorites };
        });
        Post(app, store, "User/GetFavorites", j =>
        {
            var u = store.User(j.S("userId"));
            return u == null ? Code(92, "User not found.") : new { ResponseCode = 91, ResponseMessage = "OK", u.Favorites };
        });
        // Each id becomes a doctor hit with that doctor's first free slot, null if it has none.
        // Failing that, it becomes a service in the service's own shape. Ids matching neither are
        // dropped, and the answer is 93 without any user being checked.
        Post(app, store, "User/GetFavoriteDetails", j => new
        {
            ResponseCode = 93, ResponseMessage = "OK",
            Slots = (j.V<string[]>("IdDoctors") ?? []).Select(id => store.Doctor(id) is Doctor d ? SlotSearch(d, store.FreeSlots().FirstOrDefault(s => s.DoctorId == d.Id))
                : store.Services.FirstOrDefault(s => s.ID == id) is Service v ? new { DoctorID = v.ID, v.Name, v.Image, v.Specialty, v.Languages, v.Rating, v.Comments } : null)
                .Where(x => x != null).ToList()
        });
        // Notifications are sorted by appointment date, not by when they were made.
        Post(app, store, "User/GetNotifications", j =>
        {
            var u = store.User(j.S("UserId"));
            return u == null ? Code(18, "User not found.")
                : new { ResponseCode = 97, ResponseMessage = "OK", Notifications = u.Notifications.OrderBy(n => n.AppointmentDate) };
        });

        // Doctors: profile, experience, comments, specialities.
        Post(app, store, "Doctors/GetExperience", j =>
        {
            // DoctorOrService lets a service's id return its experience too: 85 on success, 86
            // when the id is unknown. GetComments below answers the same way with 87 and 88.
            var d = store.DoctorOrService(j.S("doctorId"));
            return d == null ? Code(86, "Doctor not found.") : new { ResponseCode = 85, ResponseMessage = "OK", d.Experience };
        });
        Post(app, store, "Doctors/GetComments", j =>
        {
            var d = store.DoctorOrService(j.S("doctorId"));
            return d == null ? Code(88, "Doctor not found.") : new { ResponseCode = 87, ResponseMessage = "OK", d.Comments };
        });
        Post(app, store, "Doctors/AddComment", j =>
        {
            // Only doctors take comments, not services. A missing rating reads as 0, so it fails
            // the 1–5 check and gets code 90, like an unknown doctor. The answer carries the
            // doctor's Rating after the comment is added.
            var d = store.Doctor(j.S("doctorId"));
            int rating = j.V<int>("rating");
            if (d == null || rating < 1 || rating > 5) return Code(90, "Unknown doctor or a rating outside 1-5.");
            d.Comments.Add(new Rating { Id = Store.NewId(), UserId = j.S("userId"), Name = j.S("name"), DoctorId = d.Id, Comment = j.S("comment"), Classification = rating });
            return new { ResponseCode = 89, ResponseMessage = "OK", d.Rating };
        });
        // Absent text fields keep their stored values. Success is 34 and an unknown doctor is 33.
        Post(app, store, "Doctors/UpdatePersonalInfo", j =>
        {
            var d = store.Doctor(j.S("Id"));
            if (d == null) return Code(33, "Doctor not found.");
            d.Name = j.S("Name") ?? d.Name; d.Gender = j.V<int>("Gender"); d.Country = j.S("Country") ?? d.Country;
            d.Languages = j.V<string[]>("Languages") ?? d.Languages; d.PhoneNumber = j.S("PhoneNumber") ?? d.PhoneNumber;
            // Birthday is read as a date, moved to local time if it came as UTC, and stored as
            // text in yyyy-MM-ddTHH:mm:ss form. Without a Birthday the stored one stays.
            if (j.V<DateTime?>("Birthday") is DateTime birthday) d.Birthday = Local(birthday).ToString("yyyy-MM-ddTHH:mm:ss");
            return new
            {
                ResponseCode = 34, ResponseMessage = "OK",
                DoctorPersonalInfo = new { d.Name, d.Gender, d.Birthday, d.Country, d.Languages, d.PhoneNumber }
            };
        });
        Upload(app, store, "Doctor/UploadProfileImage", (id, bytes) => store.Doctor(id) is Doctor d ? Photo(bytes, i => d.Image = i, 71) : Code(33, "Doctor not found."));
        app.MapGet("/api/Doctors/GetAllSpecialities", () =>
        {
            // Lists each specialty named by a doctor or a service once, with empty names dropped,
            // in sorted order, always with code 149.
            lock (store) return Results.Text(Envelope(new
            {
                ResponseCode = 149, ResponseMessage = "OK",
                Speciality = store.Doctors.Select(d => d.Specialization).Concat(store.Services.Select(s => s.Specialty))
                    .Where(s => !string.IsNullOrEmpty(s)).Distinct().Order().ToList()
            }), "application/json");
        });

        // Search and slots.
        // One result per free slot; AvailabilityRange is in hours from the search's start (From, else now) to the
        // slot's start, so a chosen day finds its slots and the range narrows within it; ProximityRange
        // in km from UserLocation (ignored without a location), RatingRange on the doctor's rating.
        Post(app, store, "Slots/SlotSearch", j =>
        {
            var at = j.V<Loc>("UserLocation");
            // A location at exactly latitude 0 or longitude 0 counts as none, and ProximityRange
            // is then ignored.
            bool located = at != null && at.Latitude != 0 && at.Longitude != 0;
            var start = j.V<DateTime?>("From"); var end = j.V<DateTime?>("To");
            // Empty strings are dropped from Specialties and Languages, so a list holding only ""
            // filters nothing.
            var specialties = (j.V<string[]>("Specialties") ?? []).Where(s => !string.IsNullOrEmpty(s)).ToArray();
            var languages = (j.V<string[]>("Languages") ?? []).Where(s => !string.IsNullOrEmpty(s)).ToArray();
            // An absent SlotType gives -1, which matches every type.
            int type = j.V<int?>("SlotType") ?? -1;
            // In compares the unrounded hour distance with integer bounds. A slot 6.5 hours after
            // the search's start fails AvailabilityRange {LowerValue 0, UpperValue 6} and passes
            // {0, 7}. With From at the chosen day's midnight, {8, 12} keeps that day's slots
            // starting from 08:00 to 12:00.
            JObject hours = j.V<JObject>("AvailabilityRange"), cost = j.V<JObject>("CostRange"),
                    km = located ? j.V<JObject>("ProximityRange") : null, rating = j.V<JObject>("RatingRange");
            // The query is deferred: it runs at the ToList below, still inside the store lock. A
            // doctor matches Languages when the doctor speaks any one of those asked for.
            var found = from s in store.FreeSlots()
                        let d = store.Doctor(s.DoctorId)
                        where (start == null || s.DateStart >= Local(start.Value)) && (end == null || s.DateStart <= Local(end.Value))
                           && (type < 0 || s.Type == type)
                           && (specialties.Length == 0 || specialties.Contains(d.Specialization))
                           && (languages.Length == 0 || d.Languages.Intersect(languages).Any())
                           && In(hours, (s.DateStart - (start == null ? DateTime.Now : Local(start.Value))).TotalHours) && In(cost, s.Cost) && In(rating, d.Rating)
                           && (km == null || In(km, Store.Km(at.Latitude, at.Longitude, s.Location.Latitude, s.Location.Longitude)))
                        select SlotSearch(d, s);
            return new { ResponseCode = 79, ResponseMessage = "OK", SearchResult = found.ToList() };
        });
        // Returns the free slots of the doctor or service from Date on, or from now without one. A
        // NumberOfResults of 0 or less returns them all. ContinuationToken is null, so there is no
        // further page.
        Post(app, store, "Slots/GetByDoctor", j =>
        {
            var d = store.DoctorOrService(j.S("DoctorID"));
            if (d == null) return Code(77, "Doctor not found.");
            var from = Local(j.V<DateTime?>("Date") ?? DateTime.Now);
            var slots = store.FreeSlots().Where(s => s.DoctorId == d.Id && s.DateStart >= from);
            int n = j.V<int>("NumberOfResults");
            return new { ResponseCode = 76, ResponseMessage = "OK", ContinuationToken = (string)null, Slots = (n > 0 ? slots.Take(n) : slots).ToList() };
        });
        // Requested here means asked for and not yet booked. Once ManageAppointment approves a
        // slot, it moves to the booked lists below.
        Post(app, store, "Slots/GetRequestedAppointments", j =>
        {
            var d = store.Doctor(j.S("DoctorID"));
            return d == null ? Code(33, "Doctor not found.") : new
            {
                ResponseCode = 82, ResponseMessage = "OK",
                RequestedAppointments = store.Slots.Where(s => s.DoctorId == d.Id && s.Requested && !s.Booked).OrderBy(s => s.DateStart).ToList()
            };
        });
        Post(app, store, "Slots/GetAllBookedAppointments", j =>
        {
            var d = store.Doctor(j.S("DoctorID"));
            return d == null ? Code(33, "Doctor not found.") : new
            {
                ResponseCode = 81, ResponseMessage = "OK",
                BookedAppointments = store.Slots.Where(s => s.DoctorId == d.Id && s.Booked).OrderBy(s => s.DateStart).ToList()
            };
        });
        // Date picks a calendar day in server local time, today if absent. The booked slots
        // starting on that day come in start order, with the same code 81 as the full list.
        Post(app, store, "Slots/GetBookedAppointmentsByDay", j =>
        {
            var d = store.Doctor(j.S("DoctorID"));
            var day = Local(j.V<DateTime?>("Date") ?? DateTime.Today).Date;
            return d == null ? Code(33, "Doctor not found.") : new
            {
                ResponseCode = 81, ResponseMessage = "OK",
                BookedAppointments = store.Slots.Where(s => s.DoctorId == d.Id && s.Booked && s.DateStart.Date == day).OrderBy(s => s.DateStart).ToList()
            };
        });

        // Booking: a slot paid for by the patient (Payments/CreatePurchase) is booked at once; an unpaid
        // one is requested and waits for the doctor (Slots/ManageAppointment).
        object Book(JObject j, Loc home)
        {
            // The request must name a slot by both slotId and doctorId (11), a known user (18),
            // and a slot that is neither requested nor booked and starts in the future (7). A
            // purchase by this user for this slot, made through Payments/CreatePurchase while Pays
            // is set, books the slot at once; without one the slot is only requested.
            var s = store.Slots.FirstOrDefault(x => x.Id == j.S("slotId") && x.DoctorId == j.S("doctorId"));
            if (s == null) return Code(11, "Appointment slot not found.");
            var u = store.User(j.S("userId"));
            if (u == null) return Code(18, "User not found.");
            if (s.Booked || s.Requested || s.DateStart <= DateTime.Now) return Code(7, "The slot is no longer free.");
            bool paid = store.Purchases.Any(p => p.SlotId == s.Id && p.UserId == u.Id);
            long now = DateTime.Now.Ticks;
            // Requested is set in both cases. A paid slot is therefore requested and booked, and
            // GetRequestedAppointments leaves it out.
            s.Requested = true; s.Booked = paid;
            // The appointment's timestamps are DateTime ticks, while notifications carry
            // DateTime.ToBinary values. BookedTimestamp stays 0 until the slot is booked.
            s.Appointment = new Appt { Id = Store.NewId(), UserId = u.Id, Username = j.S("userName") ?? u.Name, Paid = paid, RequestedTimestamp = now, BookedTimestamp = paid ? now : 0 };
            var d = store.Doctor(s.DoctorId);
            // A home booking puts the patient's address in the notification in place of the slot's
            // location.
            u.Notifications.Add(new Notification
            {
                DoctorId = d.Id, DoctorImageURL = d.Image, Name = d.Name, Specialty = d.Specialization, Languages = d.Languages,
                Rating = d.Rating, AppointmentId = s.Appointment.Id, AppointmentDate = s.DateStart, AppointmentLocation = home ?? s.Location,
                AppointmentCost = s.Cost, AppointmentType = s.Type, Timestamp = DateTime.Now.ToBinary()
            });
            return Code(6, "Appointment created.");
        }
        Post(app, store, "Slots/BookAppointment", j => Book(j, null));
        Post(app, store, "Slots/BookHomeAppointment", j => Book(j, j.V<Loc>("location")));
        // A service home visit uses no slot. It adds a ServiceBooking dated DateFrom, or now, at
        // the given address, and a notification of type 2. PurchaseID and Cost are stored as sent
        // and are not checked against store.Purchases. The codes are 155 for an unknown service,
        // 154 for a missing user or address, and 6 on success.
        Post(app, store, "Slots/BookServiceHomeAppointment", j =>
        {
            var service = store.Services.FirstOrDefault(x => x.ID == j.S("ServiceID"));
            if (service == null) return Code(155, "Service not found.");
            var u = store.User(j.S("UserID"));
            var at = j.V<Loc>("Location");
            if (u == null || at == null) return Code(154, "A signed-in user and an address are required.");
            var b = new ServiceBooking
            {
                Id = Store.NewId(), ServiceId = service.ID, PurchaseId = j.S("PurchaseID"), UserId = u.Id, Username = j.S("Username"),
                Date = Local(j.V<DateTime?>("DateFrom") ?? DateTime.Now), Cost = j.V<double>("Cost"), Location = at
            };
            store.ServiceBookings.Add(b);
            u.Notifications.Add(new Notification
            {
                DoctorId = service.ID, DoctorImageURL = service.Image, Name = service.Name, Specialty = service.Specialty,
                Languages = service.Languages, Rating = service.Rating, AppointmentId = b.Id, AppointmentDate = b.Date,
                AppointmentLocation = at, AppointmentCost = b.Cost, AppointmentType = 2, Timestamp = DateTime.Now.ToBinary()
            });
            return Code(6, "Service booked.");
        });
        Post(app, store, "Slots/CancelAppointment", j =>
        {
            string id = j.S("AppointmentId"), doctor = j.S("DoctorId");
            // AppointmentId may be the appointment's id or the slot's id, and DoctorId, when sent,
            // must match too. A slot that has already started is refused (95). Otherwise the
            // patient's notification is removed and the slot is freed through store.Free.
            var s = store.Slots.FirstOrDefault(x => x.Appointment != null && (x.Appointment.Id == id || x.Id == id) && (doctor == null || x.DoctorId == doctor));
            if (s != null)
            {
                if (s.DateStart <= DateTime.Now) return Code(95, "A past appointment cannot be cancelled.");
                store.User(s.Appointment.UserId)?.Notifications.RemoveAll(n => n.AppointmentId == s.Appointment.Id);
                store.Free(s);
                return Code(94, "Appointment cancelled.");
            }
            // When no slot matches, the id is looked up among service bookings, which are removed
            // whatever their date. The answer is 96 when nothing matches.
            var b = store.ServiceBookings.FirstOrDefault(x => x.Id == id);
            if (b == null) return Code(96, "Appointment not found.");
            store.ServiceBookings.Remove(b);
            store.User(b.UserId)?.Notifications.RemoveAll(n => n.AppointmentId == b.Id);
            return Code(94, "Appointment cancelled.");
        });
        // Action 1 approves a requested appointment (83); any other action refuses it and frees the slot (94).
        Post(app, store, "Slots/ManageAppointment", j =>
        {
            // The slot must match both SlotId and DoctorId (106) and hold an appointment (84). An
            // absent Action reads as 0, so it refuses.
            var s = store.Slots.FirstOrDefault(x => x.Id == j.S("SlotId") && x.DoctorId == j.S("DoctorId"));
            if (s == null) return Code(106, "Slot not found.");
            if (s.Appointment == null) return Code(84, "The slot has no appointment.");
            if (j.V<int>("Action") == 1)
            {
                s.Booked = true;
                s.Appointment.BookedTimestamp = DateTime.Now.Ticks;
                return Code(83, "Appointment approved.");
            }
            store.User(s.Appointment.UserId)?.Notifications.RemoveAll(n => n.AppointmentId == s.Appointment.Id);
            store.Free(s);
            return Code(94, "Appointment refused.");
        });

        // Services, payments, banner, alerts.
        Post(app, store, "Services/GetAll", j =>
        {
            // Languages filter as in the slot search. Each service comes with a made-up slot that
            // is not in store.Slots: its Id and DoctorId are the service's ID, and it starts now,
            // lasts one hour and has type 2, at the service's location and cost.
            var languages = (j.V<string[]>("Languages") ?? []).Where(s => !string.IsNullOrEmpty(s)).ToArray();
            return new
            {
                ResponseCode = 153, ResponseMessage = "OK",
                SearchResult = store.Services.Where(s => languages.Length == 0 || s.Languages.Intersect(languages).Any()).Select(s => new
                {
                    s.ID, s.Name, s.Image, s.Specialty, s.Languages, s.Rating, s.Comments,
                    Slot = new Slot { Id = s.ID, DoctorId = s.ID, DateStart = DateTime.Now, DateEnd = DateTime.Now.AddHours(1), Location = s.Location, Cost = s.Cost, Type = 2 }
                }).ToList()
            };
        });
        Post(app, store, "Payments/CreatePurchase", j =>
        {
            var u = store.User(j.S("userId"));
            string token = j.S("token"), slot = j.S("slotAvaliabilityId");
            double amount = j.V<double>("amount");
            // Every failure here is code 117: a missing user or token, a negative amount (0
            // passes), a slotAvaliabilityId that is not a free slot, or Pays unset. Only a success
            // adds a Purchase, and Book later finds it and books the slot at once.
            if (u == null || string.IsNullOrEmpty(token) || amount < 0) return Code(117, "A known user, a card token and an amount are required.");
            if (!string.IsNullOrEmpty(slot) && !store.FreeSlots().Any(s => s.Id == slot)) return Code(117, "The slot is not free.");
            if (!Pays) return Code(117, "Your card was declined.");
            var p = new Purchase { PurchaseId = Store.NewId(), Token = token, UserId = u.Id, SlotId = slot, ServiceId = j.S("serviceId"), Amount = amount, Status = "succeeded" };
            store.Purchases.Add(p);
            return new { ResponseCode = 116, ResponseMessage = "OK", TransactionStatus = p.Status, p.PurchaseId };
        });
        app.MapGet("/api/Banner/GetActiveBanner", () =>
        {
            lock (store)
            {
                // The first activated banner is returned. With none, code 173 still travels in a
                // success envelope.
                var banner = store.Banners.FirstOrDefault(b => b.Activated);
                return Results.Text(Envelope(banner == null ? Code(173, "No active banner.")
                    : new { ResponseCode = 182, ResponseMessage = "OK", BannerDetails = banner }), "application/json");
            }
        });
        // The app sends the country name in Country and, in MapActivity, the country code in App_Language.
        Post(app, store, "Alerts/GetAlerts", j => new
        {
            ResponseCode = 29, ResponseMessage = "OK",
            Alerts = store.Countries.Where(c => new[] { j.S("Country"), j.S("App_Language") }.Any(x => Store.SameText(x, c.Name) || Store.SameText(x, c.Code)))
                .SelectMany(c => c.Alerts).ToList()
        });

        // Stored images by id: uploads, seeded doctor and banner pictures.
        app.MapGet("/api/images/download/{id}", (string id) =>
        {
            // An unknown id gives 404 rather than an envelope, and every stored image is labelled
            // image/png whatever its bytes are.
            lock (store) return store.Images.TryGetValue(id, out var bytes) ? Results.Bytes(bytes, "image/png") : Results.NotFound();
        });
    }
}
