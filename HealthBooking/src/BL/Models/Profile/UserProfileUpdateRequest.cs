/*
 * Holds a user's profile fields, including the tax number and payment code, and its constructor
 * sets every property straight from its arguments without any checks.
 */
using HealthBooking.BL.Enum;

namespace HealthBooking.BL.Models.Profile
{
    public class UserProfileUpdateRequest
    { 
        public string Id { get; set; }
        public string Email { get; set; }
        public string Name { get; set; }

        public Gender Gender { get; set; }

        /// <summary>
        /// A long, while DoctorProfileUpdateRequest uses DateTime for the same field.
        /// </summary>
        public long Birthday { get; set; }

        public string Country { get; set; }

        public string[] Languages { get; set; }

        public string PhoneNumber { get; set; }

        public string NIF { get; set; }

        /// <summary>
        /// Plain int code for the payment method.
        /// </summary>
        public int PaymentMethod { get; set; }


        /// <summary>
        /// Each argument is stored unchanged: birthday is not parsed into ticks the way
        /// DoctorPersonalInfo does it, and the languages array is kept by reference, so later edits
        /// to the caller's array show up here.
        /// </summary>
        public UserProfileUpdateRequest(string id, string email, string name, Gender gender, long birthday,
            string country, string[] languages, string phoneNumber, string nif, int paymentMethod)
        {
            Id = id;
            Email = email;
            Name = name;
            Gender = gender;
            Birthday = birthday;
            Country = country;
            Languages = languages;
            PhoneNumber = phoneNumber;
            NIF = nif;
            PaymentMethod = paymentMethod;
        }
    }
}
