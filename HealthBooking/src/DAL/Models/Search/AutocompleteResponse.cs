/*
 * Maps an autocomplete reply: a status, an error message and a list of predictions. Each
 * prediction carries ids, a description, its types, the terms that make it up and offset/length
 * spans of matched text.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Search
{
    public class AutocompleteResponse
    {
        public string error_message { get; set; }
        public Status status { get; set; }
        public List<Prediction> predictions { get; set; }

        public AutocompleteResponse(string error_message, Status status, List<Prediction> predictions)
        {
            this.error_message = error_message;
            this.status = status;
            this.predictions = predictions;
        }
    }

    public class Prediction
    {
        #region Properties
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Each entry is an offset/length pair counted in characters; offset 2 with length 3 covers
        /// characters 2, 3 and 4 of the text it refers to.
        /// </summary>
        [JsonProperty("matched_substrings")]
        public List<PlacesMatchedSubstring> MatchedSubstrings { get; set; }

        [JsonProperty("place_id")]
        public string PlaceId { get; set; }

        [JsonProperty("reference")]
        public string Reference { get; set; }

        [JsonProperty("terms")]
        public List<PlacesTerm> Terms { get; set; }

        [JsonProperty("types")]
        public List<string> Types { get; set; }
        
        /// <summary>
        /// JsonIgnore keeps this flag out of reading and writing, so each deserialized prediction
        /// starts with State false.
        /// </summary>
        [JsonIgnore]
        public bool State { get; set; }
        #endregion
    }

    public class PlacesMatchedSubstring
    {
        [JsonProperty("length")]
        public int Length { get; set; }

        [JsonProperty("offset")]
        public int Offset { get; set; }
    }

    public class PlacesTerm
    {
        [JsonProperty("offset")]
        public int Offset { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
