/*
 * Holds search results for services: a code, a message and a list of ServiceSearch entries, each
 * with name, image, specialty, languages, rating, comment count and an availability slot.
 */
using System.Collections.Generic;
using HealthBooking.BL.Models.Appointements;
using HealthBooking.BL.Models.Doctor;

namespace HealthBooking.DAL.Models.Search
{
    public class ServiceSearchResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<ServiceSearch> SearchResult { get; set; }
        /// <summary>
        /// The only constructor takes all three values, so instances are built whole.
        /// </summary>
        public ServiceSearchResponse (int responseCode,
                               string responseMessage,
                               List<ServiceSearch> searchResult)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            SearchResult = searchResult;
        }
    }

    public class ServiceSearch
    {

        public string ID { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Specialty { get; set; }
        public string[] Languages { get; set; }
        public int Rating { get; set; }
        public int Comments { get; set; }

        /// <summary>
        /// One AvailabilitySlot per entry, not a list.
        /// </summary>
        public AvailabilitySlot Slot { get; set; }

        /// <summary>
        /// The parameters share the property names, so each assignment below needs this. to reach
        /// the property.
        /// </summary>
        public ServiceSearch(
                   string ID,
                   string Name,
                   string Image,
                   string Specialty,
                   string[] Languages,
                   int Rating,
                   int Comments,
                   AvailabilitySlot Slot
                   )
        {
            this.ID = ID;
            this.Name = Name;
            this.Image = Image;
            this.Specialty = Specialty;
            this.Languages = Languages;
            this.Rating = Rating;
            this.Comments = Comments;
            this.Slot = Slot;
       

        }
    }
}
