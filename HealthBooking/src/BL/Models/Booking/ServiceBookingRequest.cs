/*
 * Describes a booking of a service tied to a purchase, with user, cost, place and a date span.
 */
using HealthBooking.BL.Models.Appointements;
using System;

namespace HealthBooking.BL.Models.Booking
{
    public class ServiceBookingRequest
    {
        public string ServiceID { get; set; }
        public string PurchaseID { get; set; }
        public string UserID { get; set; }
        public string Username { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public double Cost { get; set; }
        public Location Location { get; set; }

        public ServiceBookingRequest(string serviceID, string purchaseID, string userID, string username, DateTime date, double cost, Location location)
        {
            ServiceID = serviceID;
            PurchaseID = purchaseID;
            UserID = userID;
            Username = username;
            // The single date argument fills both DateFrom and DateTo, so a new request spans one
            // instant until a caller changes DateTo.
            DateFrom = date;
            DateTo = date;
            Cost = cost;
            Location = location;
        }
    }
}
