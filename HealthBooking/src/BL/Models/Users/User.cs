/*
 * Extends the shared profile with phone number, NIF, payment method and search history, and saves
 * itself as a row of the User table. Favourites are kept outside that row. The Favorites getter
 * lazily loads UserFavorite rows into a cache, and StoreUserFavorites replaces this user's rows
 * and resets that cache. The profile setters write their own fields first and then hand the shared
 * fields and languages to the base class. IsProfileComplete reads Languages, so it can query the
 * database.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using HealthBooking.DAL;
using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Models.Users;
using System.Threading.Tasks;
using HealthBooking.BL.Enum;
using SQLite;
using HealthBooking.BL.Models.Users.Misc;
using HealthBooking.DAL.Base;
using HealthBooking.Utilities;
using HealthBooking.BL.Models.Generic;

namespace HealthBooking.BL.Models.Users
{
    public class User : GenericUser
    {
        public string Phonenumber { get; set; }
        public string NIF { get; set; }
        public string PaymentMethod { get; set; }
        public string SearchHistory { get; set; }

        /// <summary>
        /// Cache behind Favorites; Ignore keeps it out of the table.
        /// </summary>
        [Ignore]
        private Favorite[] favorites { get; set; }
        /// <summary>
        /// Not a column; favourites are persisted only as UserFavorite rows.
        /// </summary>
        [Ignore]
        public Favorite[] Favorites
        {
            get
            {
                // A null or empty cache triggers a query, so a user without favourites re-queries
                // on every read.
                if (favorites == null || favorites.Length == 0)
                {
                    var localFavorites = DatabaseEntity<UserFavorite>.GetInstance(StorageManager.Instance.DBConnection).
                                                GetListQuery().Where(item => item.UserId == this.Id);
                    favorites = new Favorite[localFavorites.Count()];
                    for (var i = 0; i < localFavorites.Count(); i++)
                    {
                        // Each Favorite copies DoctorId and Location from the row at the same
                        // position. For example, three rows for this Id yield a three-element
                        // array.
                        favorites[i] = new Favorite(localFavorites.ElementAt(i).DoctorId, localFavorites.ElementAt(i).Location);
                    }
                }
                return favorites;
            }
            private set
            {
                this.favorites = value;
            }
        }

        public User()
        {

        }

        /// <summary>
        /// Only Id is set; the favourites cache stays null, so the first read loads from the table.
        /// </summary>
        public User(string id) : base(id)
        {
        }

        public User(string id, 
                    string email, 
                    string image, 
                    string name, 
                    Gender gender, 
                    long birthday, 
                    string country,
                    string[] languages,
                    string phonenumber,
                    bool wantsPushNotifications,
                    string paymentMethod,
                    string nif,
                    Favorite[] favorites)
                : base(id, email, image, name, gender, birthday, country, languages, wantsPushNotifications)
        {
            this.Phonenumber = phonenumber;
            this.PaymentMethod = paymentMethod;
            this.NIF = nif;
            // Runs after the base constructor has set Id and stored the languages, so the
            // favourite rows get this user's Id. A null array keeps the existing rows.
            this.StoreUserFavorites(favorites);
        }

        /// <summary>
        /// Static, so it needs no User instance; it just awaits UserBroker.GetUser with the given
        /// id.
        /// </summary>
        public static async Task<UserResponse> GetUser(string id)
        {
            return await new UserBroker().GetUser(id);

        }
    

        public bool IsProfileComplete()
        {
            // All five checks run before the combined test, so Languages is read, and may query
            // the database, even when an earlier field already fails.
            bool isNameValid = ValidateFields.MandatoryNameIsValid(this.Name);
            bool isBirthdayValid = ValidateFields.MandatoryBirthdayIsValid(this.Birthday);
            bool isCountryValid = ValidateFields.MandatoryCountryIsValid(this.Country);
            bool isLanguagesValid = ValidateFields.MandatoryLanguagesIsValid(this.Languages);
            bool isPhoneValid = ValidateFields.MandatoryPhoneIsValid(this.Phonenumber);
            // Every check must pass; a single failing field makes the profile incomplete.
            if (isNameValid && isBirthdayValid &&
                isCountryValid && isLanguagesValid && 
                isPhoneValid)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets the phone, then the base stores country and languages; a null languages array
        /// leaves the stored rows unchanged.
        /// </summary>
        public void SetProfileDetails(string country, string[] languagesArray, string phonenumber)
        {
            this.Phonenumber = phonenumber;
            base.SetProfileDetails(country,languagesArray);
        }

        /// <summary>
        /// The three User fields are set here; the base then sets name, gender, birthday and
        /// country and replaces the language rows.
        /// </summary>
        public void SetProfileDetails(string name, Gender gender, long birthday, 
            string country, string[] languagesArray, string phonenumber, string nif, string paymentMethod)
        {
            this.Phonenumber = phonenumber;
            this.NIF = nif;
            this.PaymentMethod = paymentMethod;
            base.SetProfileDetails(name,gender,birthday, country, languagesArray);
        }

        public void SetSearchHistory(string search)
        {
            this.SearchHistory = search;
        }

        public void SetFavorites(Favorite[] favoritesArray)
        {
            this.StoreUserFavorites(favoritesArray);
        }

        /// <summary>
        /// A null array returns at once and leaves both the rows and the cache untouched; an empty
        /// array removes every favourite of this user.
        /// </summary>
        private void StoreUserFavorites(Favorite[] favoritesArray)
        {
            if(favoritesArray == null)
            {
                return;
            }
            List<UserFavorite> localFavoritesList = new List<UserFavorite>();
            foreach (var favorite in favoritesArray)
            {
                // Rows are tagged with this.Id, so Id must be set before favourites are stored.
                localFavoritesList.Add(new UserFavorite(favorite.DoctorId, favorite.Location, this.Id));
            }
            var database = DatabaseEntity<UserFavorite>.GetInstance(StorageManager.Instance.DBConnection);
            // Only this user's stored favourites are cleared.
            database.GetListQuery().Delete(item => item.UserId == this.Id);
            // Saved after the delete so the new rows survive; duplicates in the array become
            // duplicate rows.
            database.Save(localFavoritesList);
            // Clearing the cache makes the next Favorites read load the rows just saved.
            this.favorites = null;
        }

        /// <summary>
        /// Writes only the User row; favourites and languages are stored when they are set, not
        /// here.
        /// </summary>
        public void Save()
        {
            DatabaseEntity<User>.GetInstance(StorageManager.Instance.DBConnection).Save(this);
        }
    }
}
