/*
 * Holds a user's profile as returned on login: identity, contact and language fields, a birthday
 * stored as a long, a payment method string and an array of favorites. Every setter is private, so
 * once the marked constructor has run, the values cannot be changed from outside the class.
 * Newtonsoft.Json uses that constructor for deserialization.
 */
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Users.Misc;
using Newtonsoft.Json;

namespace HealthBooking.DAL.Models
{
    public class UserLoginDetails
    {
        public string Id { get; private set; }
        public string Email { get; private set; }
        public string Image { get; private set; }
        public string Name { get; private set; }
        public Gender Gender { get; private set; }
        /// <summary>
        /// Unlike the doctor details, the birthday arrives already as a number and is stored
        /// without any conversion.
        /// </summary>
        public long Birthday { get; private set; }
        public string Country { get; private set; }
        public string[] Languages { get; private set; }
        public string PhoneNumber { get; private set; }
        public bool WantsPushNotifications { get; private set; }
        public string NIF { get; private set; }
        public string PaymentMethod { get; private set; }
        public Favorite[] Favorites { get; private set;}

        [JsonConstructor]
        public UserLoginDetails(string id, string email, string image, string name, Gender gender, long birthday, string country, string[] languages, string phoneNumber, bool wantsPushNotifications, string nif, string paymentMethod, Favorite[] favorites)
        {
            this.Id = id;
            this.Email = email;
            this.Image = image;
            this.Name = name;
            this.Gender = gender;
            this.Birthday = birthday;
            this.Country = country;
            this.Languages = languages;
            this.PhoneNumber = phoneNumber;
            this.WantsPushNotifications = wantsPushNotifications;
            this.NIF = nif;
            this.PaymentMethod = paymentMethod;
            this.Favorites = favorites;
        }
    }
}
