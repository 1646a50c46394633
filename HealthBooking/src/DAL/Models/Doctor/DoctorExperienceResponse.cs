/*
 * Delivers a list of a doctor's Experience entries together with a response code and message; the
 * single constructor assigns all three and keeps the list reference as passed, with null left as
 * null.
 */
using HealthBooking.BL.Models.Users.Misc;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Doctor
{
    public class DoctorExperienceResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<Experience> Experience { get; set; }

        public DoctorExperienceResponse(int responseCode, string responseMessage, List<Experience> experience)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            Experience = experience;
        }
    }
}
