/*
 * Stores one favourite as a SQLite row linking a user to a doctor and a location. It is the
 * persisted form of Favorite that User reads and replaces.
 */
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using SQLite;

namespace HealthBooking.BL.Models.Users.Misc
{
    public class UserFavorite : IEntity
    {

        /// <summary>
        /// Assigned by SQLite on insert, so rows built with the three-argument constructor start
        /// with Id 0.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string DoctorId { get; set; }

        public string Location { get; set; }

        public string UserId { get; set; }

        /// <summary>
        /// Uses empty strings rather than null as defaults; sqlite-net relies on a parameterless
        /// constructor when it materializes rows.
        /// </summary>
        public UserFavorite()
        {
            this.UserId = string.Empty;
            this.DoctorId = string.Empty;
            this.Location = string.Empty;
        }

        public UserFavorite(int id)
        {
            this.Id = id;
        }

        public UserFavorite(string doctorId, string location, string userId)
        {
            this.DoctorId = doctorId;
            this.Location = location;
            this.UserId = userId;
        }

        public UserFavorite(int id, string doctorId, string location, string userId)
        {
            this.Id = id;
            this.DoctorId = doctorId;
            this.Location = location;
            this.UserId = userId;
        }
    }
}
