/*
 * Returns a client token string for payments along with the response code and message; the
 * constructor assigns all three without checking for null or empty values.
 */
namespace HealthBooking.DAL.Models.Payments
{
    public class ClientTokenResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string ClientToken { get; set; }

        public ClientTokenResponse(int responseCode, string responseMessage, string clientToken)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            ClientToken = clientToken;
        }
    }
}
