/*
 * Read-only email and password a registration model must expose.
 */
namespace HealthBooking.BL.Models.Interfaces
{
	public interface IUserRegistrationModel
	{
		string Email { get; }
		string Password { get; }
	}
}
