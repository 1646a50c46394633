/*
 * Loads the country list from the bundled JSON asset and finds a country's code by its exact name.
 * This class keeps no copy, so each lookup calls the JSON loader again.
 */
using Android.Content.Res;
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Support.Utils;
using System.Collections.Generic;

namespace HealthBooking.Droid.Support.Adapters
{
    public static class CountryListInfoRepository
    {
        /// <summary>
        /// Gets Countries List from JSON
        /// </summary>
        /// <returns>The countries list.</returns>
        /// <param name="assets">Assets.</param>
        public static List<CountryInfo> GetCountries(AssetManager assets)
        {
            return FileAccessUtils.GetCountriesFromJson(assets, "country_coords.json");
        }

        public static string GetCountryCode(AssetManager assets, string country)
        {
            var countries = GetCountries(assets);
            // The name match is exact and case-sensitive, and the first matching country wins. If
            // no country matches, Find gives null and the code is null.
            var countryInfo = countries.Find(info => info.Name == country);

            return countryInfo?.Country;
        }
    }
}
