/*
 * Carries the user id sent when asking for a payment client token.
 */
namespace HealthBooking.DAL.Models.Payments
{
    public class ClientTokenRequest
    {
        public string UserId { get; set; }

        #region Constructor
		public ClientTokenRequest(string UserId)
		{
            this.UserId = UserId;
		}
		#endregion
	}
}
