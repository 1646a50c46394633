/*
 * Delivers a doctor's comments as a list of Rating entries, plus the response code and message.
 * The constructor stores the list reference itself, so later changes to that list show here.
 */
using HealthBooking.BL.Models.Users.Misc;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Doctor
{
    public class DoctorCommentsResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<Rating> Comments { get; set; }

        public DoctorCommentsResponse(int responseCode, string responseMessage, List<Rating> comments)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            Comments = comments;
        }
    }
}
