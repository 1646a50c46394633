/*
 * Adds a Location to the slot-booking fields, for booking a slot at a given place; all five values
 * are stored unchanged.
 */
using HealthBooking.BL.Models.Appointements;

namespace HealthBooking.BL.Models.Booking
{
    public class HomeBookingRequest
    {
        public string doctorId { get; set; }
        public string userId { get; set; }
        public string userName { get; set; }
        public string slotId { get; set; }
        /// <summary>
        /// Location comes from the Appointements namespace and may be null; the constructor does
        /// not check it.
        /// </summary>
        public Location location { get; set; }

        public HomeBookingRequest(string doctorId, string userId, string userName, string slotId, Location location)
        {
            this.doctorId = doctorId;
            this.userId = userId;
            this.userName = userName;
            this.slotId = slotId;
            this.location = location;
        }
    }
}
