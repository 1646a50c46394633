/*
 * Describes one job: employer, country, role, address, period and a Location. The constructor
 * copies all values, mapping startDate and endDate onto DateFrom and DateTo. It does not check
 * that the end comes after the start.
 */
using System;
using HealthBooking.BL.Models.Appointements;

namespace HealthBooking.BL.Models.Users.Misc
{
    public class Experience
    {
        public string Id { get; set; }
        public string Employer { get; set; }
        public string Country { get; set; }
        public string Function { get; set; }
        public string Address { get; set; }

        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }

        public Location Location { get; set; }

        public Experience (string id, string employer, string country, string function, string address, DateTime startDate, DateTime endDate, Location location)
        {
            this.Id = id;
            this.Employer = employer;
            this.Country = country;
            this.Function = function;
            this.Address = address;
            this.DateFrom = startDate;
            this.DateTo = endDate;
            this.Location = location;
        }
    }
}
