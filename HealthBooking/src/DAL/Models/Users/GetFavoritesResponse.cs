/*
 * Carries the favorites list reply from UserBroker.GetFavorites: a code, a message and the
 * Favorite entries.
 */
using System.Collections.Generic;
using HealthBooking.BL.Models.Users.Misc;

namespace HealthBooking.DAL.Models.Users
{
    public class GetFavoritesResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<Favorite> Favorites { get; set; }

        /// <summary>
        /// The only constructor; every value has to be given when the object is built.
        /// </summary>
        public GetFavoritesResponse(int responseCode,
                                    string responseMessage, 
                                    List<Favorite> favorites)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            Favorites = favorites;
        }
    }
}
