/*
 * Collects every search filter in one object: the user's location, a From to To window, specialty
 * and language lists, a slot type and four FilterData ranges for availability, cost, proximity and
 * rating.
 */
using System;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Appointements;
using HealthBooking.Utilities.Models;

namespace HealthBooking.BL.Models.Search
{
    public class SearchRequest
    {
        public Location UserLocation { get; set; }
        /// <summary>
        /// From and To are stored as given; nothing here checks that From precedes To.
        /// </summary>
        public DateTime From { get; set; }
        public DateTime To { get; set; }

        public string[] Specialties { get; set; }

        public string[] Languages { get; set; }

        public SlotType SlotType { get; set; }

        /// <summary>
        /// Each range is a separate FilterData reference, and any of them may be null since the
        /// constructor copies without checks.
        /// </summary>
        public FilterData AvailabilityRange { get; set; }

        public FilterData CostRange { get; set; }

        public FilterData ProximityRange { get; set; }

        public FilterData RatingRange { get; set; }

        public SearchRequest(Location userLocation, DateTime from, DateTime to, string[] specialties, string[] languages,
            SlotType slotType, FilterData availabilityRange, FilterData costRange, FilterData proximityRange,
            FilterData ratingRange)
        {
            UserLocation = userLocation;
            From = from;
            To = to;
            Specialties = specialties;
            Languages = languages;
            SlotType = slotType;
            AvailabilityRange = availabilityRange;
            CostRange = costRange;
            ProximityRange = proximityRange;
            RatingRange = ratingRange;
        }
    }
}
