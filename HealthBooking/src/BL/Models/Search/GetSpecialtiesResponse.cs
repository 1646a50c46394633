/*
 * Holds a response code and message with a list of specialty names, all stored as passed, so the
 * list may be null.
 */
using System.Collections.Generic;

namespace HealthBooking.BL.Models.Search
{
    public class GetSpecialtiesResponse
    {
        public int ResponseCode { get; set; }

        public string ResponseMessage { get; set; }

        public List<string> Speciality { get; set; }


        public GetSpecialtiesResponse(int responseCode, string responseMessage, List<string> speciality)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            Speciality = speciality;
        }

    }
}
