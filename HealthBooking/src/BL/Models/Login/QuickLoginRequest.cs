/*
 * Carries an email, password and token for a login call; the constructor copies them without
 * checks, so any of them may be null.
 */
using System;
namespace HealthBooking.BL.Models.Login
{
    public class QuickLoginRequest
    {
        public String Email { get; set; }
        public String Password { get; set; }
        public String Token { get; set; }

        public QuickLoginRequest(String email, String password, String token)
        {
            this.Email = email;
            this.Password = password;
            this.Token = token;
        }
    }
}
