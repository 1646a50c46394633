/*
 * Describes a place by name, address, optional country code and coordinates, and reports whether
 * the coordinates have been set.
 */
using System;

namespace HealthBooking.BL.Models.Appointements
{
    public class Location
    {
        public String CountryCode { get; set; }
        public String Name { get; set; }
        public String Address { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }

        public Location()
        {
        }

        /// <summary>
        /// Leaves CountryCode null.
        /// </summary>
        public Location(string name, string address, double latitude, double longitude)
        {
            this.Name = name;
            this.Address = address;
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        public Location(string countryCode, string name, string address, double latitude, double longitude)
        {
            this.CountryCode = countryCode;
            this.Name = name;
            this.Address = address;
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        /// <summary>
        /// True only when both coordinates are non-zero: (38.7, -9.1) passes, while (0, -9.1) or
        /// (38.7, 0) fail. A NaN coordinate also fails, because every comparison with NaN is false.
        /// </summary>
        public bool IsValid()
        {
            return (Math.Abs(this.Latitude) > 0 || Math.Abs(this.Latitude) < 0) && 
                (Math.Abs(this.Longitude) > 0 || Math.Abs(this.Longitude) < 0);
        }
    }
}
