using System;

namespace HealthBooking.BL.Enum
{
	public enum SlotType : int
	{
		/// <summary>
		/// -1 means every slot type; the others select one kind.
		/// </summary>
		ALL = -1,
		HOME = 0,
		CLINIC = 1,
		SERVICE = 2
	}
}
