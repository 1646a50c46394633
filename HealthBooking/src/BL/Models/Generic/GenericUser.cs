/*
 * Holds the profile fields shared by users and doctors and stores them as a SQLite row keyed by
 * Id. Spoken languages live outside that row, in a UserLanguage table. The Languages getter loads
 * that table lazily into a private cache. Every path that writes languages goes through
 * StoreUserLanguages, which replaces this user's rows and clears the cache so the next read
 * reloads them. Id must be set before any languages are stored, because each saved row is tagged
 * with it.
 */
using System;
using HealthBooking.BL.Enum;
using HealthBooking.DAL;
using System.Linq;
using HealthBooking.BL.Models.Users.Misc;
using HealthBooking.DAL.Base;
using System.Collections.Generic;
using SQLite;

namespace HealthBooking.BL.Models.Generic
{
    public class GenericUser : IEntity
    {
        /// <summary>
        /// Primary key of the SQLite table; UserLanguage rows refer back to it through their
        /// UserId.
        /// </summary>
        [PrimaryKey]
        public string Id { get; set; }
        public string Email { get; set; }
        public string Image { get; set; }
        public string Name { get; set; }
        public Gender Gender { get; set; }
        /// <summary>
        /// Counted in ticks (100-nanosecond units); the default constructor uses the current time.
        /// </summary>
        public long Birthday { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// Cache behind Languages; Ignore keeps it out of the table.
        /// </summary>
        [Ignore]
        private string[] languages { get; set; }
        /// <summary>
        /// Ignore keeps the array out of the row; its contents are persisted only as UserLanguage
        /// rows.
        /// </summary>
        [Ignore]
        public string[] Languages
        {
            get
            {
                // A null or empty cache triggers a query, so a user with no stored languages hits
                // the database on every read.
                if(languages == null || languages.Length == 0)
                {
                    var localLanguages = DatabaseEntity<UserLanguage>.GetInstance(StorageManager.Instance.DBConnection).
                                                GetListQuery().Where(item => item.UserId == this.Id);
                    // The array is sized to the number of matching rows. For example, two rows for
                    // this Id give a two-element array filled position by position.
                    languages = new string[localLanguages.Count()];
                    for (var i = 0; i < localLanguages.Count(); i++)
                    {
                        languages[i] = localLanguages.ElementAt(i).Language;
                    }
                }
                return languages;
            }
            private set
            {
                this.languages = value;
            }
        }
        public bool WantsPushNotifications { get; set; }

        public string SecurityToken { get; set; }

        public string Password { get; set; }


        public GenericUser()
        {
            this.Email = string.Empty;
            this.Image = string.Empty;
            this.Name = string.Empty;
            this.Gender = Gender.MALE;
            this.Birthday = DateTime.Now.Ticks;
            this.Country = string.Empty;
            // The empty array only seeds the cache; the first read of Languages still queries the
            // table.
            this.Languages = new string[0];
            this.WantsPushNotifications = false;
            this.SecurityToken = string.Empty;
        }

        /// <summary>
        /// Sets only Id; the string fields stay null and Birthday stays zero.
        /// </summary>
        public GenericUser(string id)
        {
            this.Id = id;
        }

        public GenericUser(string id, 
                           string email, 
                           string image, 
                           string name, 
                           Gender gender, 
                           long birthday, 
                           string country,
                           string[] languages,
                           bool wantsPushNotifications)
        {
            // Id is assigned before StoreUserLanguages runs, so the language rows are tagged with
            // this user's Id.
            this.Id = id;
            this.Email = email;
            this.Image = image;
            this.Name = name;
            this.Gender = gender;
            this.Birthday = birthday;
            this.Country = country;
            this.WantsPushNotifications = wantsPushNotifications;
            // A null languages array leaves any stored rows and the empty cache as they are, so
            // Languages later loads whatever is already in the table.
            this.StoreUserLanguages(languages);
        }

        public void SetPassword(string password)
        {
            this.Password = password;
        }

        public void SetSecurityToken(string securityToken)
        {
            this.SecurityToken = securityToken;
        }

        public void SetName(string name)
        {
            this.Name = name;
        }

        public void SetImage(string imageURL)
        {
            this.Image = imageURL;
        }

        public void SetProfileDetails(string name, Gender gender, long birthday)
        {
            this.Name = name;
            this.Gender = gender;
            this.Birthday = birthday;
        }

        /// <summary>
        /// Virtual; User reaches it through base from its own overload that also sets a phone
        /// number.
        /// </summary>
        public virtual void SetProfileDetails(string country, string[] languagesArray)
        {
            this.Country = country;
            this.StoreUserLanguages(languagesArray);
        }

        public virtual void SetProfileDetails(string name, Gender gender, long birthday, string country, string[] languagesArray)
        {
            this.Name = name;
            this.Gender = gender;
            this.Birthday = birthday;
            this.Country = country;
            this.StoreUserLanguages(languagesArray);
        }

        /// <summary>
        /// A null array leaves both the table and the cache untouched; an empty array clears this
        /// user's languages. The cache is reset, so the next read loads the new list.
        /// </summary>
        private void StoreUserLanguages(string[] languagesArray)
        {
            if (languagesArray == null)
            {
                return;
            }
            // One row is built per entry, with duplicates included.
            List<UserLanguage> localLanguagesList = new List<UserLanguage>();
            foreach (string language in languagesArray)
            {
                localLanguagesList.Add(new UserLanguage(language, this.Id));
            }
            var database = DatabaseEntity<UserLanguage>.GetInstance(StorageManager.Instance.DBConnection);
            // Only this user's stored languages are replaced by this list.
            database.GetListQuery().Delete(item => item.UserId == this.Id);
            // Saved after the delete; in the opposite order the delete would remove the rows just
            // written.
            database.Save(localLanguagesList);
            this.languages = null;
        }
    }
}
