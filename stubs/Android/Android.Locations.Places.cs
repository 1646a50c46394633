// Stand-in for the geocoding service behind Android.Locations.Geocoder: a small table of places shipped with the
// stand-in (Host.Places). Reverse geocoding answers the places within 100 km of the point, nearest first.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Locations;

namespace Stubs
{
    public static partial class Host
    {
        public static readonly List<Address> Places = new (string City, string Country, string Code, double Lat, double Lon)[]
        {
            ("Lisboa", "Portugal", "PT", 38.7223, -9.1393), ("Porto", "Portugal", "PT", 41.1579, -8.6291),
            ("Cascais", "Portugal", "PT", 38.6979, -9.4215), ("Faro", "Portugal", "PT", 37.0194, -7.9304),
            ("Madrid", "Spain", "ES", 40.4168, -3.7038), ("Paris", "France", "FR", 48.8566, 2.3522),
            ("London", "United Kingdom", "GB", 51.5074, -0.1278), ("Berlin", "Germany", "DE", 52.52, 13.405),
            ("Rome", "Italy", "IT", 41.9028, 12.4964), ("New York", "United States", "US", 40.7128, -74.006),
            ("Almada", "Portugal", "PT", 38.679, -9.1569), ("Sintra", "Portugal", "PT", 38.8029, -9.3817),
        }.Select(p => new Address { Locality = p.City, FeatureName = p.City, CountryName = p.Country, CountryCode = p.Code, Latitude = p.Lat, Longitude = p.Lon }).ToList();

        /// <summary>Great-circle distance in km.</summary>
        public static double DistanceKm(double lat1, double lon1, double lat2, double lon2)
        {
            double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLon = (lon2 - lon1) * r;
            var a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 6371 * 2 * Math.Asin(Math.Sqrt(a));
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void AddReverseGeocoding() =>
            Geocoder.Reverse = (lat, lon, max) => Places.Select(p => (p, d: DistanceKm(lat, lon, p.Latitude, p.Longitude)))
                .Where(x => x.d <= 100).OrderBy(x => x.d).Take(max).Select(x => x.p).ToList();
    }
}
