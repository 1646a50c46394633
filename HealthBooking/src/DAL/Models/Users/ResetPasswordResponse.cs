/*
 * Carries the reply of UserBroker.ResetPassword: only a code and a message.
 */
namespace HealthBooking.DAL.Models.Users
{
    public class ResetPasswordResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        

        /// <summary>
        /// The only constructor; both values are required.
        /// </summary>
        public ResetPasswordResponse(int responseCode,
                                       string responseMessage)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
        }
    }
}
