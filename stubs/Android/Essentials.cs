// Stand-in for Xamarin.Essentials on a device: AppInfo, Preferences (kept in a JSON file in the app's
// data folder), Geolocation (the last known fix is HEALTHBOOKING_LOCATION = "lat,lon"; unset: none),
// PhoneDialer (recorded as a dial intent), Platform.Init.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Stubs;

namespace Xamarin.Essentials
{
    public static partial class Platform
    {
        /// <summary>
        /// Both overloads are empty here, unlike Essentials, where Init sets up tracking of the
        /// current activity for later calls.
        /// </summary>
        public static void Init(Android.App.Activity activity, Android.OS.Bundle bundle) { }
        public static void Init(Android.App.Application application) { }
    }

    public static partial class AppInfo
    {
        /// <summary>
        /// These are fixed values here, unlike Essentials, which reads the name, package and
        /// version from the installed app's package info.
        /// </summary>
        public static string Name => "HealthBooking";
        public static string PackageName => "com.healthbooking.droid";
        public static string VersionString => "1.0";
        public static string BuildString => "1";
    }

    public static partial class Preferences
    {
        static string FilePath => Path.Combine(Host.DataFolder, "preferences.json");
        static Dictionary<string, string> Load() => File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
        static T Read<T>(string key, T defaultValue, Func<string, T> parse) => Load().TryGetValue(key, out var v) && v != null ? parse(v) : defaultValue;
        static void Write(string key, string value) { var d = Load(); d[key] = value; File.WriteAllText(FilePath, JsonConvert.SerializeObject(d)); }

        public static bool ContainsKey(string key) => Load().ContainsKey(key);
        public static void Remove(string key) { var d = Load(); d.Remove(key); File.WriteAllText(FilePath, JsonConvert.SerializeObject(d)); }
        public static void Clear() => File.Delete(FilePath);
        public static string Get(string key, string defaultValue) => Read(key, defaultValue, v => v);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue, v => int.Parse(v, CultureInfo.InvariantCulture));
        public static long Get(string key, long defaultValue) => Read(key, defaultValue, v => long.Parse(v, CultureInfo.InvariantCulture));
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue, bool.Parse);
        public static double Get(string key, double defaultValue) => Read(key, defaultValue, v => double.Parse(v, CultureInfo.InvariantCulture));
        public static float Get(string key, float defaultValue) => Read(key, defaultValue, v => float.Parse(v, CultureInfo.InvariantCulture));
        public static void Set(string key, string value) => Write(key, value);
        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, long value) => Write(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Set(string key, bool value) => Write(key, value.ToString());
        public static void Set(string key, double value) => Write(key, value.ToString("R", CultureInfo.InvariantCulture));
        public static void Set(string key, float value) => Write(key, value.ToString("R", CultureInfo.InvariantCulture));
    }

    public partial class Location
    {
        public Location() { }
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
        public DateTimeOffset Timestamp { get; set; } = DateTimeOffset.UtcNow;
    }

    public static partial class Geolocation
    {
        /// <summary>The device's last fix: HEALTHBOOKING_LOCATION = "lat,lon"; null when unset.</summary>
        public static Task<Location> GetLastKnownLocationAsync()
        {
            var s = Environment.GetEnvironmentVariable("HEALTHBOOKING_LOCATION");
            var p = s?.Split(',');
            return Task.FromResult(p?.Length == 2 ? new Location(double.Parse(p[0], CultureInfo.InvariantCulture), double.Parse(p[1], CultureInfo.InvariantCulture)) : null);
        }
    }

    public static partial class PhoneDialer
    {
        /// <summary>Opens the dialer: recorded as an implicit dial intent.</summary>
        public static void Open(string number) => Host.StartActivity(Host.Top, new Android.Content.Intent(Android.Content.Intent.ActionDial, Android.Net.Uri.Parse("tel:" + number)), -1);
    }
}

namespace FFImageLoading
{
    /// <summary>Stand-in for FFImageLoading: LoadUrl(url).Into(view) sets the view's image source to the URL (nothing is downloaded).</summary>
    public partial class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();
        public Work.TaskParameter LoadUrl(string url) => new Work.TaskParameter(url);
    }
}

namespace FFImageLoading.Work
{
    public partial class TaskParameter
    {
        public readonly string Source;
        public TaskParameter(string source) { Source = source; }
        public void Into(Android.Widget.ImageView view) => view.Source = Source;
    }
}
