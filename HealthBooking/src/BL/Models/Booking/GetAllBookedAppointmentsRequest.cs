/*
 * Wraps the doctor ID whose booked appointments are requested, with no date filter.
 */
namespace HealthBooking.BL.Models.Booking
{
    public class GetAllBookedAppointmentsRequest
    {
        public string DoctorID { get; set; } 

        public GetAllBookedAppointmentsRequest(string doctorID)
        {
            DoctorID = doctorID;
        }


    }
}
