/*
 * Holds one work-experience entry: start date, optional end date, location, hospital name and
 * function. A null ToDate means no end date is recorded, so code reading it must check HasValue
 * before using Value.
 */
using System;
using HealthBooking.BL.Models.Appointements;

namespace HealthBooking.Utilities.Models
{
    public class ExperienceData
    {
        public DateTime FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public Location Location { get; set; }
        public string HospitalName { get; set; }
        public string Function { get; set; }

        public ExperienceData(DateTime FromDate, DateTime? ToDate, Location Location, string HospitalName, string Function)
        {
            this.FromDate = FromDate;
            this.ToDate = ToDate;
            this.Location = Location;
            this.HospitalName = HospitalName;
            this.Function = Function;
        }
    }
}
