/*
 * Extends the shared user profile with specialization, NIF, rating and a credentials flag, and
 * saves the whole object as a row of its own SQLite table. Language handling comes from the base
 * class. The full constructor passes the languages up to it, where they are stored in the
 * UserLanguage table before the doctor-specific fields are set.
 */
using System;
using System.Collections.Generic;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Generic;
using HealthBooking.BL.Models.Users.Misc;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;

namespace HealthBooking.BL.Models.Users
{

    public class Doctor : GenericUser
    {
        public String Specialization { get; set; }
        public String NIF { get;set; }
        /// <summary>
        /// An integer here, while Notification carries a rating as a float.
        /// </summary>
        public int Rating { get; set; }
        public bool CredentialsValidated { get; set; }


        /// <summary>
        /// Runs the base default constructor, which fills in empty defaults and a Birthday of the
        /// current time.
        /// </summary>
        public Doctor()
        {
        }

        /// <summary>
        /// Only Id is set; every other field keeps its type default.
        /// </summary>
        public Doctor(string id) : base(id)
        {
        }

        public Doctor(string id,
                    string email,
                    string image,
                    string name,
                    Gender gender,
                    long birthday,
                    string country,
                    string[] languages,
                    bool wantsPushNotifications,
                    string specialization,
                    string nif,
                    int rating,
                    bool credentialsValidated)
                : base(id, email, image, name, gender, birthday, country, languages, wantsPushNotifications)
        {
            this.Specialization = specialization;
            this.NIF = nif;
            this.Rating = rating;
            this.CredentialsValidated = credentialsValidated;
        }

        private void StoreUserLanguages(string[] languagesArray)
        {
            if (languagesArray == null)
            {
                return;
            }
            List<UserLanguage> localLanguagesList = new List<UserLanguage>();
            foreach (var language in languagesArray)
            {
                localLanguagesList.Add(new UserLanguage(language, this.Id));
            }
            var database = DatabaseEntity<UserLanguage>.GetInstance(StorageManager.Instance.DBConnection);
            database.DeleteRecords();
            database.Save(localLanguagesList);
        }

        /// <summary>
        /// Writes only this Doctor row; language rows are written when languages are set, not here.
        /// </summary>
        public void Save()
        {
            DatabaseEntity<Doctor>.GetInstance(StorageManager.Instance.DBConnection).Save(this);
        }
    }
}
