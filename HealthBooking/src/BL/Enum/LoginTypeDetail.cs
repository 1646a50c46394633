using System;

namespace HealthBooking.BL.Enum
{
	/// <summary>
	/// Detail for user login types. The actual API expects a number for that, but this helps with readability.
	/// </summary>
	public enum LoginTypeDetail
	{
		/// <summary>
		/// Numbers are sent to the API, so values must stay fixed.
		/// </summary>
		Standard = 0, // email based user
		Facebook = 1, // Facebook login
		Google = 2, // Google+ login
		email = Standard,
		Normal = Standard
	}
}
