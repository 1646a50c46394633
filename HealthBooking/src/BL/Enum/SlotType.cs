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
		SERVICE = 2,

		/// <summary>
		/// Names the app's screens use for the same four values: search modes and slot kinds.
		/// </summary>
		NONE = ALL,
		Offline = ALL,
		URGENT = HOME,
		Tele_Consultation = HOME,
		Remote = HOME,
		MEDIC = CLINIC,
		Clinic = CLINIC,
		Consult = CLINIC,
		DOCTOR_AT_HOME = SERVICE,
		DoctorAtHome = SERVICE,
		HOMECARE = SERVICE,
		Service = SERVICE,
		Care = SERVICE,
		ImediateService = SERVICE
	}
}
