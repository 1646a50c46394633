/*
 * Bundles what a user is told about an appointment: the doctor's identity, image, specialty,
 * languages and rating, together with the appointment's id, date, place, cost and slot type, plus
 * a timestamp. The constructor copies every argument as given.
 */
using System;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Appointements;

namespace HealthBooking.BL.Models.Users.Misc
{
    public class Notification
    {
        public String DoctorId { get; set; }
        public String DoctorImageURL { get; set; }
        public String Name { get; set; }
        public String Specialty { get; set; }
        public String[] Languages { get; set; }
        /// <summary>
        /// A float, unlike the int Doctor.Rating, so fractional values such as 4.5 fit.
        /// </summary>
        public float Rating { get; set; }
        public String AppointmentId { get; set; }
        public DateTime AppointmentDate { get; set; }
        public Location AppointmentLocation { get; set; }
        public double AppointmentCost { get; set; }
        public SlotType AppointmentType { get; set; }
        /// <summary>
        /// A plain long; nothing in this class fixes its unit.
        /// </summary>
        public long Timestamp { get; set; }

        public Notification(String doctorId, string doctorImageURL, 
            string name, string specialty, string[] languages, float rating, String appointmentId, DateTime appointmentDate, 
            Location appointmentLocation, double appointmentCost, SlotType appointmentType, long timestamp)
        {
            this.DoctorId = doctorId;
            this.DoctorImageURL = doctorImageURL;
            this.Name = name;
            this.Specialty = specialty;
            // The caller's array is stored by reference, not copied.
            this.Languages = languages;
            this.Rating = rating;
            this.AppointmentId = appointmentId;
            this.AppointmentDate = appointmentDate;
            this.AppointmentLocation = appointmentLocation;
            this.AppointmentCost = appointmentCost;
            this.AppointmentType = appointmentType;
            this.Timestamp = timestamp;
        }
    }
}
