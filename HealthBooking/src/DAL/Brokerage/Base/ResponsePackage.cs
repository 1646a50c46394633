/*
 * Envelope the broker helpers deserialize; Json.NET fills it through the JsonConstructor, matching
 * JSON keys to parameter names.
 */
using Newtonsoft.Json;

namespace HealthBooking.DAL.Brokerage.Base
{
    public class ResponsePackage<T>
    {
        public T data { get; private set; }
        public bool success { get; private set; }
        public string message { get; private set; }
        /// <summary>
        /// A missing code leaves the parameter at 0, which BaseEntityBroker treats as success; it
        /// judges by code alone and never reads success.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public int code { get; private set; }

        [JsonConstructor]
        public ResponsePackage(T data, bool success, string message, int code)
        {
            this.data = data;
            this.success = success;
            this.message = message;
            this.code = code;
        }
    }


}
