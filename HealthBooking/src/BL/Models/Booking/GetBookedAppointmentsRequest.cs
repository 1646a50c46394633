/*
 * Pairs a doctor ID with a DateTime to ask for that doctor's booked appointments on a date.
 */
using System;

namespace HealthBooking.BL.Models.Booking
{
    public class GetBookedAppointmentsRequest
    {
        public string DoctorID { get; set; }

        public DateTime Date { get; set; }

        public GetBookedAppointmentsRequest(string doctorID, DateTime date)
        {
            DoctorID = doctorID;
            Date = date;
        }


    }
}
