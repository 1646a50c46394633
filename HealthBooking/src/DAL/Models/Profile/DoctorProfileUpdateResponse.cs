/*
 * Carries the result of a doctor profile update: a code, a message and the doctor's personal info,
 * all with private setters.
 */
using HealthBooking.BL.Models.Doctor;
using Newtonsoft.Json;

namespace HealthBooking.DAL.Models.Profile
{
    public class DoctorProfileUpdateResponse
    {
        public int ResponseCode { get; private set; }
        public string ResponseMessage { get; private set; }
        public DoctorPersonalInfo DoctorPersonalInfo { get; private set; }

        /// <summary>
        /// Private setters cannot be set by Newtonsoft without help, so this attribute has it pass
        /// JSON values into the constructor by parameter name.
        /// </summary>
        [JsonConstructor]
        public DoctorProfileUpdateResponse(int responseCode, string responseMessage, 
            DoctorPersonalInfo doctorPersonalInfo)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            DoctorPersonalInfo = doctorPersonalInfo;
        }
    }
}
