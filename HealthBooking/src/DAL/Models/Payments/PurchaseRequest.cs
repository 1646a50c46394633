/*
 * Body of a purchase call holding the token, amount, user id, slot id and service id, serialized
 * under the camelCase keys given in the JsonProperty attributes.
 */
using Newtonsoft.Json;

namespace HealthBooking.DAL.Models.Payments
{
    public class PurchaseRequest
    {
        [JsonProperty("token")]
        public string Token { get; set; }
        [JsonProperty("amount")]
        public double Amount { get; set; }
        [JsonProperty(PropertyName = "userId")]
        public string UserId { get; set; }
        [JsonProperty(PropertyName = "slotAvaliabilityId")]
        public string SlotAvaliabilityId { get; set; }
        /// <summary>
        /// The constructor takes no service id, so this stays null and is written as null under
        /// default serializer settings unless it is assigned afterwards.
        /// </summary>
        [JsonProperty(PropertyName = "serviceId")]
        public string ServiceId { get; set; }

        public PurchaseRequest(string token, double amount, string userId, string slotAvaliabilityId)
        {
            Token = token;
            Amount = amount;
            UserId = userId;
            SlotAvaliabilityId = slotAvaliabilityId;
        }
    }
}
