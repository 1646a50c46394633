/*
 * Returns the code and message for an added comment together with an integer rating, which the
 * constructor stores alongside them as given.
 */
namespace HealthBooking.DAL.Models.Doctor
{
    public class AddCommentResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public int Rating { get; set; }

        public AddCommentResponse(int responseCode, string responseMessage, int rating)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            Rating = rating;
        }
    }
}
