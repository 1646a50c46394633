/*
 * Carries the result of a user profile update: a code and a message, both fixed once built.
 */
using Newtonsoft.Json;

namespace HealthBooking.DAL.Models.Profile
{
    public class UserProfileUpdateResponse
    {
        public int ResponseCode { get; private set; }
        public string ResponseMessage { get; private set; }

        /// <summary>
        /// Needed because the private setters block Newtonsoft from setting the properties
        /// directly.
        /// </summary>
        [JsonConstructor]
        public UserProfileUpdateResponse(int responseCode, string responseMessage)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
        }
    }
}
