/*
 * Wraps a user login result: code, message, security token and the user's details. With private
 * setters, the values come in through the JsonConstructor-marked constructor, which
 * Newtonsoft.Json calls with JSON keys matched to parameter names.
 */
using Newtonsoft.Json;

namespace HealthBooking.DAL.Models
{
    public class UserLoginResponse
    {
        public int ResponseCode { get; private set; }
        public string ResponseMessage { get; private set; }
        public string SecurityToken { get; private set; }
        public UserLoginDetails UserLoginDetails { get; private set; }

        [JsonConstructor]
        public UserLoginResponse(int responseCode, string responseMessage, string securityToken, UserLoginDetails userLoginDetails)
        {
            this.ResponseCode = responseCode;
            this.ResponseMessage = responseMessage;
            this.SecurityToken = securityToken;
            this.UserLoginDetails = userLoginDetails;
        }
    }
}
