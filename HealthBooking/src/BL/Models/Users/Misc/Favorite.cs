/*
 * Pairs a doctor's Id with a location text; User builds these from UserFavorite rows and turns
 * them back into rows when storing.
 */
namespace HealthBooking.BL.Models.Users.Misc
{
    public class Favorite
    {
        public string DoctorId { get; set; }
        public string Location { get; set; }

        public Favorite()
        {
        }

        public Favorite(string DoctorId, string Location)
        {
            this.DoctorId = DoctorId;
            this.Location = Location;

        }
    }
}
