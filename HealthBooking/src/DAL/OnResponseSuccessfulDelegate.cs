/*
 * Generic callback signature receiving the typed response of a successful request.
 */
namespace HealthBooking.DAL
{
	public delegate void OnResponseSuccessfulDelegate<T>(T response);
}
