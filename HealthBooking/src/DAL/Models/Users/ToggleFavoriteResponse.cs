/*
 * Carries the reply of UserBroker.ToogleFavorite: a code, a message, whether the item is now a
 * favorite, and the current favorites.
 */
using System.Collections.Generic;
using HealthBooking.BL.Models.Users.Misc;

namespace HealthBooking.DAL.Models.Users
{
    public class ToggleFavoriteResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public bool IsFavorite { get; set; }
        public List<Favorite> Favorites { get; set; }

        /// <summary>
        /// IsFavorite reports the state after the toggle, alongside the refreshed list.
        /// </summary>
        public ToggleFavoriteResponse(int responseCode,
            string responseMessage, bool isFavorite, List<Favorite> favorites)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            IsFavorite = isFavorite;
            Favorites = favorites;
        }
    }
}
