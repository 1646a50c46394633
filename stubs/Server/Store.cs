// Stand-in for the HealthBooking backend's database and for the data behind the third-party services
// (Google Places, PredictHQ, travel-advisory, entry requirements): everything the replacement server
// knows, held in memory and seeded from seed.json. Field names are the wire names the app reads.
using Newtonsoft.Json;

namespace HealthBooking.Server;

/// <summary>
/// Load expands each doctor's slot plans into concrete slots dated from today, moving each one
/// forward a day at a time until it lies ahead of now. The lookups, slot release and distance
/// helper then read and change these shared in-memory lists directly.
/// </summary>
public class Loc { public string CountryCode, Name, Address; public double Latitude, Longitude; }
public class Appt { public string Id, UserId, Username; public bool Paid; public long RequestedTimestamp, BookedTimestamp; }
public class Slot { public string Id, DoctorId; public DateTime DateStart, DateEnd; public bool Booked, Requested; public Loc Location; public double Cost; public int Type; public Appt Appointment; }
/// <summary>A seeded slot: Day days from today at Hour:Minutes, at workplace At.</summary>
public class SlotPlan { public int Day, Hour, Minutes, Length = 30, Type; public double Cost; public string At; }
public class Workplace { public string Id, Employer, Country, Address; public Loc Location; }
public class Experience { public string Id, Employer, Country, Function, Address; public DateTime DateFrom, DateTo; public Loc Location; }
public class Rating { public string Id, UserId, Name, DoctorId, Comment; public int Classification; }
public class Favorite { public string DoctorId, Location; }
public class Notification
{
    public string DoctorId, DoctorImageURL, Name, Specialty; public string[] Languages; public float Rating;
    public string AppointmentId; public DateTime AppointmentDate; public Loc AppointmentLocation;
    public double AppointmentCost; public int AppointmentType; public long Timestamp;
}
public class Doctor
{
    public string Id, Email, PasswordHash, Name, Birthday, Country, PhoneNumber, NIF, Specialization, Image, Credentials, Token;
    public int Gender; public long DateCreation; public bool CredentialsValidated, WantsPushNotifications;
    public string[] Languages = [];
    public List<Workplace> Workplaces = []; public List<Experience> Experience = []; public List<Rating> Comments = [];
    public List<SlotPlan> Slots = [];
    public int Rating => Comments.Count == 0 ? 0 : (int)Math.Round(Comments.Average(c => c.Classification));
}
public class User
{
    public string Id, Email, PasswordHash, Token, Image = "", Name = "", Country = "", PhoneNumber = "", NIF, PaymentMethod = "0";
    public int Gender; public long Birthday; public bool WantsPushNotifications; public string[] Languages = [];
    public List<Favorite> Favorites = []; public List<Notification> Notifications = [];
}
public class Service { public string ID, Name, Image, Specialty; public string[] Languages = []; public int Rating, Comments; public double Cost; public Loc Location; }
public class Banner { public string Id, Title, TitleEN, Subtitle, SubtitleEN, Text, TextEN, ImagePath; public bool Activated; }
public class FeedItem { public string Title, Description, Link, GUID, PubDate; public HtmlNotice HTMLContainer; public int FeedType; }
public class HtmlNotice { public string Level, Notice; }
public class Advisory { public int score, sources_active; public string message, updated, source; }
public class EntryRule { public string[] From = []; public string Text; }
public class Country { public string Code, Name, Continent; public Advisory Advisory; public List<FeedItem> Alerts = []; public List<EntryRule> Entry = []; }
public class Event { public string Id, Country, Category, Title, Description; public double Relevance; public int Rank, DaysAgo, Days = 1; public string[] Labels = []; public double Lat, Lng; }
/// <summary>A place for Google Places: Address is the text after the name; Hours the opening hours [from, to).</summary>
public class Place { public string Id, Name, Address; public string[] Types = []; public double Lat, Lng; public float Rating; public int[] Hours; }
public class Purchase { public string PurchaseId, Token, UserId, SlotId, ServiceId, Status; public double Amount; }
public class ServiceBooking { public string Id, ServiceId, PurchaseId, UserId, Username; public DateTime Date; public double Cost; public Loc Location; }
public class Mail { public string To, Subject; }

public class Store
{
    public List<Doctor> Doctors = []; public List<User> Users = []; public List<Service> Services = [];
    public List<Banner> Banners = []; public List<Country> Countries = []; public List<Event> Events = [];
    public List<Place> Places = []; public Dictionary<string, byte[]> Images = [];
    [JsonIgnore] public List<Slot> Slots = [];
    [JsonIgnore] public List<Purchase> Purchases = [];
    [JsonIgnore] public List<ServiceBooking> ServiceBookings = [];
    /// <summary>The e-mails the backend would send (password reset), kept instead of sent.</summary>
    [JsonIgnore] public List<Mail> Outbox = [];

    public static Store Load(string file)
    {
        var store = JsonConvert.DeserializeObject<Store>(File.ReadAllText(file));
        var today = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
        foreach (var d in store.Doctors)
            foreach (var p in d.Slots)
            {
                var start = today.AddDays(p.Day).AddHours(p.Hour).AddMinutes(p.Minutes);
                while (start <= DateTime.Now) start = start.AddDays(1);
                store.Slots.Add(new Slot
                {
                    Id = NewId(), DoctorId = d.Id, DateStart = start, DateEnd = start.AddMinutes(p.Length),
                    Location = d.Workplaces.First(w => w.Id == p.At).Location, Cost = p.Cost, Type = p.Type
                });
            }
        return store;
    }

    public static string NewId() => Guid.NewGuid().ToString("N");

    public Doctor Doctor(string id) => Doctors.FirstOrDefault(d => d.Id == id);
    /// <summary>A doctor, or a service kept as a doctor (for favourites and the profile they open): no slots, experience or comments.</summary>
    public Doctor DoctorOrService(string id) => Doctor(id) ?? Services.Where(s => s.ID == id)
        .Select(s => new Doctor { Id = s.ID, Name = s.Name, Image = s.Image, Specialization = s.Specialty, Languages = s.Languages }).FirstOrDefault();
    public User User(string id) => Users.FirstOrDefault(u => u.Id == id);
    public static bool SameText(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>Slots open to patients: neither requested nor booked, and still ahead.</summary>
    public IEnumerable<Slot> FreeSlots() => Slots.Where(s => !s.Booked && !s.Requested && s.DateStart > DateTime.Now).OrderBy(s => s.DateStart);

    public void Free(Slot s) { s.Booked = s.Requested = false; s.Appointment = null; }

    /// <summary>Great-circle distance in km.</summary>
    public static double Km(double lat1, double lng1, double lat2, double lng2)
    {
        double r(double x) => x * Math.PI / 180;
        var a = Math.Pow(Math.Sin(r(lat2 - lat1) / 2), 2) + Math.Cos(r(lat1)) * Math.Cos(r(lat2)) * Math.Pow(Math.Sin(r(lng2 - lng1) / 2), 2);
        return 6371 * 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
    }
}
