using System;

namespace HealthBooking.Utilities
{
    /// <summary>
    /// Keys, addresses and defaults shared by the shared layer and the app.
    /// </summary>
    public static class AppUtils
    {
        // Google Places web service paths, filled with string.Format by SearchBroker.
        public static string GooglePlacesApiAutoCompletePath => WebAddress("https://maps.googleapis.com/maps/api/place/autocomplete/json?key={0}&input={1}&language={2}");
        public static string GooglePlacesApiLocalAutoCompletePath => WebAddress("https://maps.googleapis.com/maps/api/place/findplacefromtext/json?key={0}&input={1}&inputtype=textquery&language={2}&locationbias=point:{3},{4}&fields=formatted_address,geometry,name,place_id");
        public static string GooglePlacesApiNearbyPath => WebAddress("https://maps.googleapis.com/maps/api/place/nearbysearch/json?key={0}&location={1},{2}&radius={3}&keyword={4}");
        public const string iOSGooglePlacesApiAutoCompleteKey = "places-api-key";
        public const string TerrorismAPIkey = "events-api-key";

        public static string AzureStorageEndPoint_Doctor => WebAddress("https://storage.example/doctors/");
        public static string AzureStorageEndPoint_User => WebAddress("https://storage.example/users/");
        public static string AzureStorageEndPoint_Banners => WebAddress("https://storage.example/banners/");

        // Bounds of the search filters: hours until the slot, euros, kilometres and stars.
        public const int DEFAULT_MIN_AVAILABILITY = 0;
        public const int DEFAULT_MAX_AVAILABILITY = 72;
        public const int DEFAULT_MIN_COST = 0;
        public const int DEFAULT_MAX_COST = 200;
        public const int DEFAULT_MIN_PROXIMITY = 0;
        public const int DEFAULT_MAX_PROXIMITY = 50;
        public const int DEFAULT_MIN_RATING = 0;
        public const int DEFAULT_MAX_RATING = 5;

        /// <summary>
        /// Key of the hash that stands for a password or a social id.
        /// </summary>
        public const string PrivateKey = "HealthBooking.Hash.Key";
        public const int ThumbnailSize = 256;
        public const string ProfileImageFilename = "profile.jpg";
        public const string StripeKey = "pk_test_healthbooking";
        public const string SupportEmail = "support@healthbooking.example";

        /// <summary>
        /// The setting HEALTHBOOKING_WEB (for example http://localhost:51340/) replaces the scheme
        /// and host of a third-party address; unset, the address stays.
        /// </summary>
        public static string WebAddress(string url)
        {
            var web = Environment.GetEnvironmentVariable("HEALTHBOOKING_WEB");
            if (string.IsNullOrEmpty(web))
                return url;

            var path = url.Substring(url.IndexOf('/', url.IndexOf("//") + 2) + 1);
            return web.TrimEnd('/') + "/" + path;
        }
    }
}
