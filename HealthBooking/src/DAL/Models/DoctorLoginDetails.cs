/*
 * Holds a doctor's account and profile as sent on login: identity and contact fields, availability
 * slots, workplaces, experience, comments, rating and credential state. Newtonsoft.Json builds it
 * through the marked constructor. That constructor copies each value straight across except the
 * birthday, which arrives as a date string and is stored as DateTime ticks.
 */
using HealthBooking.BL.Models;
using HealthBooking.BL.Models.Appointements;
using HealthBooking.BL.Models.Users.Misc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using Gender = HealthBooking.BL.Enum.Gender;

namespace HealthBooking.DAL.Models
{
    public class DoctorLoginDetails
    {
        public string Id { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// No constructor parameter feeds this, so it is null after construction. A deserializer
        /// can still fill it from a matching key once the constructor has run.
        /// </summary>
        public string PasswordHash { get; set; }
        public long DateCreation { get; set; }
        public string ConfirmationToken { get; set; }

        public string Image { get; set; }
        public string Name { get; set; }
        public Gender Gender { get; set; }
        /// <summary>
        /// Stored as DateTime ticks, which are 100-nanosecond intervals since the start of year 1,
        /// even though the constructor receives a string.
        /// </summary>
        public long Birthday { get; set; }
        public string Country { get; set; }
        public string[] Languages { get; set; }
        public string PhoneNumber { get; set; }
        public bool WantsPushNotifications { get; set; }
        public long Timestamp { get; set; }
        public string NIF { get; set; }

        public List<Appointment> History { get; set; }

        public string Specialization { get; set; }
        public List<AvailabilitySlot> Availability { get; set; }
        public List<Workplace> Workplaces { get; set; }
        public List<Experience> Experience { get; set; }
        public List<Rating> Comments { get; set; }
        public int Rating { get; set; }
        public string Credentials { get; set; }
        public bool CredentialsValidated { get; set; }
        public string SecurityToken { get; set; }

        [JsonConstructor]
        public DoctorLoginDetails(string id, string email, long dateCreation, string confirmationToken, string image, string name, Gender gender, string birthday, string country, string[] languages, string phoneNumber, bool wantsPushNotifications, long timestamp, string nif, List<Appointment> history, string specialization, List<AvailabilitySlot> availability, List<Workplace> workplaces, List<Experience> experience, List<Rating> comments, int rating, string credentials, bool credentialsValidated, string securityToken)
        {
            Id = id;
            Email = email;
            DateCreation = dateCreation;
            ConfirmationToken = confirmationToken;
            Image = image;
            Name = name;
            Gender = gender;
            // DateTime.Parse with the invariant culture accepts ISO-style year-month-day text and
            // month-first slash forms. A null string throws ArgumentNullException and unparseable
            // text throws FormatException, so one bad birthday aborts building the whole object.
            Birthday = DateTime.Parse(birthday, CultureInfo.InvariantCulture).Ticks;
            Country = country;
            Languages = languages;
            PhoneNumber = phoneNumber;
            WantsPushNotifications = wantsPushNotifications;
            Timestamp = timestamp;
            NIF = nif;
            History = history;
            Specialization = specialization;
            Availability = availability;
            Workplaces = workplaces;
            Experience = experience;
            Comments = comments;
            Rating = rating;
            Credentials = credentials;
            CredentialsValidated = credentialsValidated;
            SecurityToken = securityToken;
        }
    }
}
