/*
 * Two language values, EN and PT, numbered from 1.
 */
using System;

namespace HealthBooking.BL.Enum
{
	public enum Language : int
	{
		EN = 1,
		PT = 2
	}
}
