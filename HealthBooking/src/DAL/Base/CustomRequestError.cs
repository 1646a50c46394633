/*
 * Negative error codes, used in RequestError beside server response codes.
 */
namespace HealthBooking.DAL.Base
{
	public enum CustomRequestError : int
	{
		UnknownException = -1001,
		OperationCanceled = -1002,
		OperationTimeout = -1003,
		GeneralPurposeException = -1004
	}
}
