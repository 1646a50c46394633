/*
 * Maps a nearby-places reply: a status and a list of results. Each result has an id, name, icon,
 * place id, rating, types and vicinity, an opening-hours flag, and latitude and longitude nested
 * under geometry.location.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Search
{
    public class NearbyResponse
    {
        #region Properties
        public Status status { get; set; }
        public List<GResult> results { get; set; }
        #endregion

        public NearbyResponse(Status status, List<GResult> results)
        {
            this.status = status;
            this.results = results;
        }
    }

    public class GResult
    {
        #region Properties
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("geometry")]
        public Geometry Geometry { get; set; }

        [JsonProperty("icon")]
        public string Icon { get; set; }

        /// <summary>
        /// When the key is absent this stays null, so reading OpenNow needs a null check first.
        /// </summary>
        [JsonProperty("opening_hours")]
        public OpeningHours OpeningHours { get; set; }

        [JsonProperty("place_id")]
        public string PlaceId { get; set; }

        /// <summary>
        /// A float, so fractional ratings such as 4.5 are kept; a result without a rating key keeps
        /// 0.
        /// </summary>
        [JsonProperty("rating")]
        public float Rating { get; set; }

        [JsonProperty("types")]
        public string[] Types { get; set; }

        [JsonProperty("vicinity")]
        public string Vicinity { get; set; }
        
        /// <summary>
        /// Never read from or written to JSON, so it is always false right after deserialization.
        /// </summary>
        [JsonIgnore]
        public bool State { get; set; }
        #endregion
    }

    public class Geometry
    {
        [JsonProperty("location")]
        public GLocation Location { get; set; }
    }

    public class GLocation
    {
        [JsonProperty("lat")]
        public double Lat { get; set; }

        [JsonProperty("lng")]
        public double Lng { get; set; }
    }

    public class OpeningHours
    {
        [JsonProperty("open_now")]
        public bool OpenNow { get; set; }
    }
}
