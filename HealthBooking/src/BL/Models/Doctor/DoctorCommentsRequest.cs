/*
 * Wraps the doctor ID whose comments DoctorBroker.GetComments posts.
 */
namespace HealthBooking.BL.Models.Doctor
{
    public class DoctorCommentsRequest
    {
        public string doctorId { get; set; }

        public DoctorCommentsRequest(string doctorId)
        {
            this.doctorId = doctorId;
        }
    }
}
