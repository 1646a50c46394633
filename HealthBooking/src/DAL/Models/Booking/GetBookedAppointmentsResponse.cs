/*
 * Wraps a response code, a message and the booked availability slots. With no parameterless
 * constructor, Newtonsoft.Json would build it through this constructor, matching JSON keys to
 * parameter names.
 */
using HealthBooking.BL.Models.Appointements;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Booking
{
    public class GetBookedAppointmentsResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<AvailabilitySlot> BookedAppointments { get; set; }

        public GetBookedAppointmentsResponse(int responseCode, string responseMessage, List<AvailabilitySlot> bookedAppointments)
        {
            this.ResponseCode = responseCode;
            this.ResponseMessage = responseMessage;
            this.BookedAppointments = bookedAppointments;
        }
    }
}
