/*
 * Bundles the doctor, user, user name and slot for booking a slot; the constructor assigns each
 * argument without validation.
 */
namespace HealthBooking.BL.Models.Booking
{
    public class BookingRequest
    {
        /// <summary>
        /// With default Json.NET settings these lowercase names become the JSON keys as written.
        /// </summary>
        public string doctorId { get; set; }
        public string userId { get; set; }
        public string userName { get; set; }
        public string slotId { get; set; }

        public BookingRequest(string doctorId, string userId, string userName, string slotId)
        {
            this.doctorId = doctorId;
            this.userId = userId;
            this.userName = userName;
            this.slotId = slotId;
        }
    }
}
