/*
 * Carries just the response code and message for an appointment-management call; the constructor
 * copies both without checks.
 */
namespace HealthBooking.DAL.Models.Booking
{
    public class ManageAppointmentResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }

        public ManageAppointmentResponse(int responseCode, string responseMessage)
        {
            this.ResponseCode = responseCode;
            this.ResponseMessage = responseMessage;
        }
    }
}
