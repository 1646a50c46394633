using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace HealthBooking.Utilities
{
    /// <summary>
    /// Texts of addresses, distances and waiting times.
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// "Street 1, 1000-001 Lisboa, Portugal" gives "Lisboa, Portugal": the last two parts of the
        /// address, without the postal code.
        /// </summary>
        public static string GetCityAndCountry(this string address)
        {
            if (string.IsNullOrWhiteSpace(address))
                return string.Empty;

            var parts = address.Split(',').Select(p => Regex.Replace(p, @"\d+(-\d+)?", string.Empty).Trim())
                .Where(p => p.Length > 0).ToArray();
            return string.Join(", ", parts.Skip(Math.Max(0, parts.Length - 2)));
        }

        /// <summary>
        /// A distance in metres: "850 m" below 1 km, "2.4 km" above.
        /// </summary>
        public static string GetFormattedDistance(this double metres) =>
            metres < 1000 ? Math.Round(metres) + " m" : (metres / 1000).ToString("0.#") + " km";

        /// <summary>
        /// A waiting time in whole minutes, without a unit: 45 gives "45". The callers put their own
        /// label after the range: "10 - 30 estimated", "10 - 30min".
        /// </summary>
        public static string GetFormattedWaitTime(double minutes)
        {
            return ((int)minutes).ToString();
        }
    }
}
