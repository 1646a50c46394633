/*
 * Describes one appointment for display: id, location, date, cost and currency as strings, slot
 * type, and a distance. The shorter constructor leaves Distance at 0 until SetDistance fills it,
 * while the JsonConstructor overload takes it directly.
 */
using HealthBooking.BL.Enum;
using Newtonsoft.Json;
using System;
using Location = HealthBooking.BL.Models.Appointements.Location;

namespace HealthBooking.Utilities.Models
{
    public class AppointmentData
    {
        public string Id;
        public Location Location { get; set; }
        public DateTime Date { get; set; }
        public string Cost { get; set; }
        public string Currency { get; set; }
        public double Distance { get; set; }
        public SlotType Type { get; set; }

        public AppointmentData(string id, Location location, DateTime date, string cost, string currency, SlotType type)
        {
            Id = id;
            Location = location;
            Date = date;
            Cost = cost;
            Currency = currency;
            Type = type;
        }

        [JsonConstructor]
        public AppointmentData(string id, Location location, DateTime date, string cost, string currency, double distance, SlotType type)
        {
            Id = id;
            Location = location;
            Date = date;
            Cost = cost;
            Currency = currency;
            Distance = distance;
            Type = type;
        }

        /// <summary>
        /// Overwrites any earlier value, including one given to the constructor.
        /// </summary>
        public void SetDistance(double distance)
        {
            Distance = distance;
        }
    }
}
