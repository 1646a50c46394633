/*
 * Pairs a doctor with an appointment and a long timestamp for one notification; all three are
 * stored as given, as references rather than copies.
 */
namespace HealthBooking.Utilities.Models
{
    public class NotificationData
    {
        public DoctorData Doctor { get; set; }
        public AppointmentData Appointment { get; set; }
        public long TimeStamp { get; set; }

        public NotificationData(DoctorData Doctor, AppointmentData Appointment, long TimeStamp)
        {
            this.Doctor = Doctor;
            this.Appointment = Appointment;
            this.TimeStamp = TimeStamp;
        }
    }
}
