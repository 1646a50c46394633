/*
 * Carries a doctor's email and password for a login call; the constructor copies both as given.
 */
using System;
namespace HealthBooking.BL.Models.Login
{
    public class DoctorLoginRequest
    {
        public String Email { get; set; }
        public String Password { get; set; }

        public DoctorLoginRequest(String Email, String Password)
        {
            this.Email = Email;
            this.Password = Password;
        }
    }
}
