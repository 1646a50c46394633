/*
 * Wraps one User returned by UserBroker.GetUser.
 */
using HealthBooking.BL.Models.Users;
using Newtonsoft.Json;

namespace HealthBooking.DAL.Models.Users
{
    public class UserResponse
    {
        public User user { get; private set; }
        
        /// <summary>
        /// Lets Newtonsoft set the private-setter property through the constructor.
        /// </summary>
        [JsonConstructor]
        public UserResponse(User user)
        {
            this.user = user;
        }
    }
}
