/*
 * Stores one spoken language of one user as a SQLite row. GenericUser deletes and rewrites these
 * rows per user and reads them back into its Languages array.
 */
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using SQLite;

namespace HealthBooking.BL.Models.Users.Misc
{
    public class UserLanguage : IEntity
    {

        /// <summary>
        /// Set by SQLite on insert; the two-argument constructor leaves it 0 so that it can be
        /// assigned.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string Language { get; set; }

        public string UserId { get; set; }


        public UserLanguage()
        {
            this.Language = string.Empty;
            this.UserId = string.Empty;
        }

        public UserLanguage(int id)
        {
            this.Id = id;
        }

        public UserLanguage(string language, string userId)
        {
            this.Language = language;
            this.UserId = userId;
        }

        public UserLanguage(int id, string language, string userId)
        {
            this.Id = id;
            this.Language = language;
            this.UserId = userId;
        }
    }
}
