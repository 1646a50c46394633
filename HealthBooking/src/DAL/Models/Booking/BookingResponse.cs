/*
 * Holds only the numeric code and message returned for a booking request; the constructor stores
 * both unchanged.
 */
namespace HealthBooking.DAL.Models.Booking
{
    public class BookingResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }

        public BookingResponse(int responseCode, string responseMessage)
        {
            this.ResponseCode = responseCode;
            this.ResponseMessage = responseMessage;
        }
    }
}
