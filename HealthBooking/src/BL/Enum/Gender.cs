/*
 * Gender values; Male and Female alias MALE and FEMALE.
 */
using System;

namespace HealthBooking.BL.Enum
{
	public enum Gender : int
	{
		MALE = 0,
		FEMALE = 1,
		Male = MALE,
		Female = FEMALE
	}
}
