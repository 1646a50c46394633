/*
 * Carries the favorites details reply from UserBroker: a code, a message and the slot entries of
 * the favorites.
 */
using HealthBooking.DAL.Models.Search;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Users
{
    public class GetFavoritesDetailsResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<SlotSearch> Slots { get; set; }

        /// <summary>
        /// No parameterless constructor exists, so values must reach the object through these
        /// parameters.
        /// </summary>
        public GetFavoritesDetailsResponse(int responseCode, string responseMessage, List<SlotSearch> slots)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            Slots = slots;
        }
    }
}
