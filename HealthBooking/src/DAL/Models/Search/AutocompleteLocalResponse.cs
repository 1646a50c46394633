/*
 * Holds candidate addresses from a place lookup together with a status and an error message; the
 * snake_case property names match the JSON keys.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Search
{
    public class AutocompleteLocalResponse
    {
        public string error_message { get; set; }
        public Status status { get; set; }
        public List<Candidate> candidates { get; set; }

        public AutocompleteLocalResponse(string error_message, Status status, List<Candidate> candidates)
        {
            this.error_message = error_message;
            this.status = status;
            this.candidates = candidates;
        }
    }

    public class Candidate
    {
        [JsonProperty("formatted_address")]
        public string Address { get; set; }
        
        /// <summary>
        /// JsonIgnore keeps this out of both reading and writing, so it is false after
        /// deserialization and never sent.
        /// </summary>
        [JsonIgnore]
        public bool State { get; set; }
    }
}
