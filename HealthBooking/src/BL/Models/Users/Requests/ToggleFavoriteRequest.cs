/*
 * Carries a user id, a doctor id and an address for a favourite toggle; all three are stored
 * exactly as passed.
 */
namespace HealthBooking.BL.Models.Users.Requests
{
    public class ToggleFavoriteRequest
    {
        public string doctorId { get; set; }
        public string userId { get; set; }
        public string address { get; set; }

        public ToggleFavoriteRequest(string doctorId, string userId, string address)
        {
            this.doctorId = doctorId;
            this.userId = userId;
            this.address = address;
        }
    }
}
