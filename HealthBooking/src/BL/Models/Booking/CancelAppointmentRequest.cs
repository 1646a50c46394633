/*
 * Names the appointment to cancel and its doctor; the parameters share the property names, so
 * this. selects the property.
 */
namespace HealthBooking.BL.Models.Booking
{
    public class CancelAppointmentRequest
    {
        public string AppointmentId { get; set; }
        public string DoctorId { get; set; }

        public CancelAppointmentRequest(string AppointmentId, string DoctorId)
        {
            this.AppointmentId = AppointmentId;
            this.DoctorId = DoctorId;
        }
    }
}
