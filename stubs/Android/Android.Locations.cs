// Stand-in for Android.Locations: Geocoder and Address. Geocoding answers from the places table (Host.Places,
// the replacement server's places: Android.Locations.Places.cs).
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;

namespace Android.Locations
{
    public partial class Address : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string CountryName { get; set; }
        public string CountryCode { get; set; }
        public string Locality { get; set; }
        public string FeatureName { get; set; }
    }

    public partial class Geocoder : Java.Lang.Object
    {
        /// <summary>Reverse geocoding (latitude, longitude, max results) → addresses, nearest first; set from the places table.</summary>
        public static System.Func<double, double, int, IList<Address>> Reverse = (lat, lon, max) => new List<Address>();
        public Geocoder(Context context) { }
        public IList<Address> GetFromLocation(double latitude, double longitude, int maxResults) => Reverse(latitude, longitude, maxResults).Take(maxResults).ToList();
        public Task<IList<Address>> GetFromLocationAsync(double latitude, double longitude, int maxResults) => Task.FromResult(GetFromLocation(latitude, longitude, maxResults));
    }
}
