/*
 * Reports the result of cancelling an appointment as a numeric code and a message, with no payload
 * beyond those two values.
 */
namespace HealthBooking.DAL.Models.Booking
{
    public class CancelAppointmentResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }

        public CancelAppointmentResponse(int responseCode, string responseMessage)
        {
            this.ResponseCode = responseCode;
            this.ResponseMessage = responseMessage;
        }
    }
}
