/*
 * Carries one appointment's identity, owner, payment flag and two timestamps; the constructor
 * stores every argument as given, with no checks.
 */
namespace HealthBooking.BL.Models
{
    public class Appointment
	{
		public string Id { get; set; }
		public string UserId { get; set; }
		public string Username { get; set; }
		public bool Paid { get; set; }
		/// <summary>
		/// RequestedTimestamp and BookedTimestamp are plain longs; this class does not fix their
		/// unit.
		/// </summary>
		public long RequestedTimestamp { get; set; }
		public long BookedTimestamp { get; set; }

		public Appointment(string id, string userId, string username, bool paid, long requestedTimestamp, long bookedTimestamp)
		{
			Id = id;
			UserId = userId;
			Username = username;
			Paid = paid;
			RequestedTimestamp = requestedTimestamp;
			BookedTimestamp = bookedTimestamp;
		}
	}
}
