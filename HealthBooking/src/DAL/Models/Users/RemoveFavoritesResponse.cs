/*
 * Carries the reply of UserBroker.RemoveFavorites: a code, a message and the favorites still held
 * afterwards.
 */
using System.Collections.Generic;
using HealthBooking.BL.Models.Users.Misc;

namespace HealthBooking.DAL.Models.Users
{
    public class RemoveFavoritesResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<Favorite> Favorites { get; set; }

        /// <summary>
        /// Same shape as GetFavoritesResponse, so both can be read the same way.
        /// </summary>
        public RemoveFavoritesResponse(int responseCode,
                                       string responseMessage, 
                                       List<Favorite> favorites)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            Favorites = favorites;
        }
    }
}
