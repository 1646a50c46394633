/*
 * Identifies a slot and doctor plus an integer Action code; this class gives Action no fixed range
 * or meaning.
 */
using System;

namespace HealthBooking.BL.Models.Booking
{
    public class ManageAppointmentRequest
    {
        public string SlotId { get; set; }
        public string DoctorId { get; set; }
        public int Action { get; set; }

        public ManageAppointmentRequest(string SlotId, string DoctorId, int Action)
        {
            this.SlotId = SlotId;
            this.DoctorId = DoctorId;
            this.Action = Action;
        }
    }
}
