/*
 * Wraps the availability slots returned for a query, alongside a response code and message.
 */
using HealthBooking.BL.Models.Appointements;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Booking
{
    public class GetSlotsResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        /// <summary>
        /// The constructor never assigns this, so it stays null unless it is set afterwards through
        /// its setter or by a deserializer.
        /// </summary>
        public string ContinuationToken { get; set; }
        public List<AvailabilitySlot> Slots { get; set; }

        public GetSlotsResponse(int responseCode, string responseMessage, List<AvailabilitySlot> slots)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            Slots = slots;
        }
    }
}
