/*
 * Wraps the doctor ID that DoctorBroker.GetExperience posts to fetch experience data.
 */
namespace HealthBooking.BL.Models.Doctor
{
    public class DoctorExperienceRequest
    {
        public string doctorId { get; set; }

        public DoctorExperienceRequest(string doctorId)
        {
            this.doctorId = doctorId;
        }
    }
}
