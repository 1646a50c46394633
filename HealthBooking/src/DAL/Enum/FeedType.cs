using System;

namespace HealthBooking.DAL.Enum
{
	/// <summary>
	/// Type of the feed.
	/// </summary>
	public enum FeedType : int
	{
		/// <summary>
		/// Fixed integer values, so they should not be renumbered.
		/// </summary>
		RSS = 0,
		RDF = 1,
		Atom = 2
	}
}
