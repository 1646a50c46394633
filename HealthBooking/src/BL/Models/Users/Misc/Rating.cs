/*
 * Records one review of a doctor by a user: who wrote it, a display name, a comment and an integer
 * score.
 */
namespace HealthBooking.BL.Models.Users.Misc
{
    public class Rating
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string Name { get; set; }
        public string DoctorId { get; set; }
        public string Comment { get; set; }
        public int Classification { get; set; }

        /// <summary>
        /// The parameters user, doctor and rating land in UserId, DoctorId and Classification; the
        /// score is not range-checked.
        /// </summary>
        public Rating (string id, string  user, string name, string doctor, string comment, int rating)
        {
            this.Id = id;
            this.UserId = user;
            this.Name = name;
            this.DoctorId = doctor;
            this.Comment = comment;
            this.Classification = rating;
        }

    }
}
