/*
 * Groups the doctors found for one date; the constructor keeps the given list itself, so later
 * edits to that list show here.
 */
using System;
using System.Collections.Generic;

namespace HealthBooking.Utilities.Models
{
    public class SearchResult
    {
        public DateTime Date { get; set; }
        public List<DoctorData> Doctors { get; set; }

        public SearchResult(DateTime date, List<DoctorData> doctors)
        {
            this.Date = date;
            this.Doctors = doctors;
        }
    }
}
