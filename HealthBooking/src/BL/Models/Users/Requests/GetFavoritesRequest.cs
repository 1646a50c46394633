/*
 * Carries the id of the user whose favourites are requested.
 */
namespace HealthBooking.BL.Models.Users.Requests
{
    public class GetFavoritesRequest
    {
        public string userId { get; set; }

        public GetFavoritesRequest(string userId)
        {
            this.userId = userId;
        }
    }
}
