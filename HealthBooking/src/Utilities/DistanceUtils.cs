/*
 * Returns the great-circle distance in kilometres between two points given in degrees, using the
 * spherical law of cosines.
 */
using System;

namespace HealthBooking.Utilities
{
    public class DistanceUtils
    {
        public static double Distance(double lat1, double lon1, double lat2, double lon2)
        {
            var radlat1 = Math.PI * lat1 / 180;
            var radlat2 = Math.PI * lat2 / 180;
            var theta = lon1 - lon2;
            var radtheta = Math.PI * theta / 180;
            // Math.Min keeps the argument of Acos at or below 1, avoiding NaN for identical
            // points.
            return Math.Acos(Math.Min(1, Math.Sin(radlat1) * Math.Sin(radlat2) + Math.Cos(radlat1) * Math.Cos(radlat2) * Math.Cos(radtheta))) * 180 / Math.PI * 60 * 1.1515 * 1.609344;
        }
    }
}
