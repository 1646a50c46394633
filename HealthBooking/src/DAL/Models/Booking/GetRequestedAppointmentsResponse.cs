/*
 * Returns requested appointments as availability slots together with a response code and message;
 * apart from the list's name it has the same shape as the booked-appointments responses.
 */
using HealthBooking.BL.Models.Appointements;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Booking
{
    public class GetRequestedAppointmentsResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<AvailabilitySlot> RequestedAppointments { get; set; }

        public GetRequestedAppointmentsResponse(int responseCode, string responseMessage, List<AvailabilitySlot> requestedAppointments)
        {
            this.ResponseCode = responseCode;
            this.ResponseMessage = responseMessage;
            this.RequestedAppointments = requestedAppointments;
        }
    }
}
