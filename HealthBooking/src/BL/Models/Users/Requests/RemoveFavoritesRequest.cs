/*
 * Carries the doctor ids to remove from one user's favourites; the list is kept by reference, not
 * copied.
 */
using System.Collections.Generic;

namespace HealthBooking.BL.Models.Users.Requests
{
    public class RemoveFavoritesRequest
    {
        public List<string> doctorIds { get; set; }
        public string userId { get; set; }

        public RemoveFavoritesRequest(List<string> doctorIds, string userId)
        {
            this.doctorIds = doctorIds;
            this.userId = userId;
        }
    }
}
