/*
 * Carries the email address for a password reset, stored without checks.
 */
namespace HealthBooking.BL.Models.Users.Requests
{
    public class ResetPasswordRequest
    {
        public string Email { get; set; }

        public ResetPasswordRequest(string Email)
        {
            this.Email = Email;
        }
    }
}
