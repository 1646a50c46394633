/*
 * Pairs a response code and message with the list of booked availability slots; the constructor
 * assigns the list reference as passed, so a null list stays null.
 */
using HealthBooking.BL.Models.Appointements;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Booking
{
    public class GetAllBookedAppointmentsResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<AvailabilitySlot> BookedAppointments { get; set; }

        public GetAllBookedAppointmentsResponse(int responseCode, string responseMessage, List<AvailabilitySlot> bookedAppointments)
        {
            this.ResponseCode = responseCode;
            this.ResponseMessage = responseMessage;
            this.BookedAppointments = bookedAppointments;
        }
    }
}
