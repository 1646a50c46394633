/*
 * Holds registration credentials. The lowercase properties are the serialized fields. The
 * PascalCase read-only views, excluded by JsonIgnore, return the same values without duplicating
 * them in the JSON.
 */
using HealthBooking.BL.Models.Interfaces;
using Newtonsoft.Json;

namespace HealthBooking.BL.Models.Login
{
    public class UserRegistrationRequest : IUserRegistrationModel
    {
        public string email { get; set; }
        public string password { get; set; }

        [JsonIgnore]
        public string Email { get { return email; } }

        [JsonIgnore]
        public string Password { get { return password; } }

        public UserRegistrationRequest(string email, string password)
        {
            this.email = email;
            this.password = password;
        }

    }
}
