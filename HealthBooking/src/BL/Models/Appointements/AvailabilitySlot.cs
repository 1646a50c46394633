/*
 * Holds one bookable time window offered by a doctor, with its place, price, slot type, booking
 * flags and the appointment attached to it. The constructor copies its ten arguments into the
 * properties unchanged.
 */
using System;
using HealthBooking.BL.Enum;

namespace HealthBooking.BL.Models.Appointements
{
    public class AvailabilitySlot
    {
        public string Id { get; set; }
        public string DoctorId { get; set; }
        public DateTime DateStart { get; set; }
        public DateTime DateEnd { get; set; }
        /// <summary>
        /// Booked and Requested are independent flags; nothing in this class keeps them consistent
        /// with each other or with Appointment.
        /// </summary>
        public bool Booked { get; set; }
        public bool Requested { get; set; }
        public Location Location { get; set; }
        public double Cost { get; set; }
        public SlotType Type { get; set; }
        public Appointment Appointment { get; set; }

        /// <summary>
        /// No validation happens: DateEnd is not compared with DateStart, and a null location or
        /// appointment is stored as given.
        /// </summary>
        public AvailabilitySlot(string id, string doctorId, DateTime dateStart, DateTime dateEnd, bool booked, bool requested, Location location, double cost, SlotType type, Appointment appointment)
        {
            this.Id = id;
            this.DoctorId = doctorId;
            this.DateStart = dateStart;
            this.DateEnd = dateEnd;
            this.Booked = booked;
            this.Requested = requested;
            this.Location = location;
            this.Cost = cost;
            this.Type = type;
            this.Appointment = appointment;
        }
    }
}
