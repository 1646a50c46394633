/*
 * Gathers the fields DoctorBroker.UpdateUserProfile posts to update a doctor's profile, keyed by
 * Id and Email.
 */
using System;
using HealthBooking.BL.Enum;

namespace HealthBooking.BL.Models.Profile
{
    public class DoctorProfileUpdateRequest
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }

        public Gender Gender { get; set; }

        /// <summary>
        /// Unlike DoctorPersonalInfo, Birthday stays a DateTime; Json.NET writes it as an ISO 8601
        /// string by default when the broker serializes this request.
        /// </summary>
        public DateTime Birthday { get; set; }

        public string Country { get; set; }

        public string[] Languages { get; set; }

        public string PhoneNumber { get; set; }

        public DoctorProfileUpdateRequest(string id, string email, string name, Gender gender, DateTime birthday,
            string country, string[] languages, string phoneNumber)
        {
            Id = id;
            Email = email;
            Name = name;
            Gender = gender;
            Birthday = birthday;
            Country = country;
            Languages = languages;
            PhoneNumber = phoneNumber;
        }
    }
}
