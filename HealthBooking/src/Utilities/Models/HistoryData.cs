/*
 * Holds one history entry that links a DoctorData to a date and a location; the constructor stores
 * the doctor reference, not a copy.
 */
using System;
using Location = HealthBooking.BL.Models.Appointements.Location;

namespace HealthBooking.Utilities.Models
{
    public class HistoryData
    {
        public DoctorData Doctor { get; set; }
        public DateTime Date { get; set; }
        public Location Location { get; set; }

        public HistoryData(DoctorData Doctor, DateTime Date, Location Location)
        {
            this.Doctor = Doctor;
            this.Date = Date;
            this.Location = Location;
        }
    }
}
