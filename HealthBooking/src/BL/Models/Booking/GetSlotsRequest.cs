/*
 * Asks for a doctor's slots on a date, capped by a result count.
 */
using System;

namespace HealthBooking.BL.Models.Booking
{
    public class GetSlotsRequest
    {
        public string DoctorID { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// NumberOfResults is stored as given; zero or negative values are not rejected here.
        /// </summary>
        public int NumberOfResults { get; set; }

        public GetSlotsRequest(string doctorID, DateTime date, int numberOfResults)
        {
            DoctorID = doctorID;
            Date = date;
            NumberOfResults = numberOfResults; 
        }
    }
}
