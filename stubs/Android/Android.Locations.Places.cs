// Stand-in for the geocoding service behind Android.Locations.Geocoder: the places of the replacement server's
// seed (stubs/Server/seed.json, the places its Google Places routes offer), one list for both (Host.Places): each
// with its name, town (a town's own name, else the part of its address before the country) and country, coded by
// the seed's countries. Reverse geocoding answers the places within 100 km of the point, nearest first.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Locations;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public static partial class Host
    {
        static List<Address> places;
        public static List<Address> Places => places ??= LoadPlaces(JObject.Parse(File.ReadAllText(Path.Combine(AppFolder, "..", "stubs", "Server", "seed.json"))));

        static List<Address> LoadPlaces(JObject seed) => seed["Places"].Select(p =>
        {
            string name = (string)p["Name"];
            var address = ((string)p["Address"]).Split(", ");
            return new Address
            {
                FeatureName = name, Locality = address.Length > 1 ? address[^2] : name, CountryName = address[^1],
                CountryCode = (string)seed["Countries"].FirstOrDefault(c => (string)c["Name"] == address[^1])?["Code"],
                Latitude = (double)p["Lat"], Longitude = (double)p["Lng"]
            };
        }).ToList();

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
