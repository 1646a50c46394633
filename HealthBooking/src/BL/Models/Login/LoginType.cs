namespace HealthBooking.BL.Models.Login
{
	/// <summary>
	/// Login type, related to the kind of login we want to perform against the server.
	/// </summary>
	public enum LoginType
	{
		/// <summary>
		/// Numeric values are what the server expects and should not change.
		/// </summary>
		STANDARD = 0, // email + password
		SOCIAL_COMMUNITY = 1, // for Facebook users
		LoginTypeDefault = STANDARD
	}
}
