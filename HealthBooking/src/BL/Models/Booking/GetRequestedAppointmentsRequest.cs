/*
 * Wraps the doctor ID whose requested appointments are asked for.
 */
namespace HealthBooking.BL.Models.Booking
{
    public class GetRequestedAppointmentsRequest
    {
        public string DoctorID { get; set; }

        public GetRequestedAppointmentsRequest(string doctorID)
        {
            DoctorID = doctorID;
        }


    }
}
