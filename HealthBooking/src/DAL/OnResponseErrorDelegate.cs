/*
 * Callback signature that receives the RequestError when a request fails.
 */
using HealthBooking.DAL.Base;

namespace HealthBooking.DAL
{
	public delegate void OnResponseErrorDelegate(RequestError error);
}
