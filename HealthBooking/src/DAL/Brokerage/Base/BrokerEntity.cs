/*
 * Tags each RequestError with its area, numbered from 0 to 9.
 */
namespace HealthBooking.DAL.Brokerage.Base
{
	public enum BrokerEntity : int
	{
		Common = 0,
		User = 1,
		Login = 2,
		Payment = 3,
		Alerts = 4,
		Search = 5,
	    Booking = 6,
        DoctorProfile = 7,
        Service = 8,
        Banner = 9
	}
}
