/*
 * Carries a user's comment and rating for a doctor, along with the user's ID and display name.
 */
namespace HealthBooking.BL.Models.Doctor
{
    public class AddCommentRequest
    {
        public string doctorId { get; set; }

        public string userId { get; set; }

        public string name { get; set; }

        /// <summary>
        /// This class applies no bounds to rating; any int is stored.
        /// </summary>
        public int rating { get; set; }

        public string comment { get; set; }

        public AddCommentRequest(string doctorId, string userId, string name, int rating, string comment)
        {
            this.doctorId = doctorId;
            this.userId = userId;
            this.name = name;
            this.rating = rating;
            this.comment = comment;
        }
    }
}
