/*
 * Carries user-account calls to the app's backend: each method joins an empty prefix with a User/
 * route and either fetches by GET or posts its request model, returning the typed response from
 * the inherited helpers. Most methods post JSON; GetUser puts the id in the path, and
 * UploadUserPhoto sends its model through postByteArray. The class holds no state, and each call
 * stands alone.
 */
using System.Net.Http.Headers;
using HealthBooking.BL.Models.Alerts;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models.Alerts;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Utilities;
using System.Threading.Tasks;
using HealthBooking.BL.Models.Profile;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL.Models.Search;

namespace HealthBooking.DAL.Brokerage
{
    public class UserBroker : BaseEntityBroker
    {
        protected override BrokerEntity BrokerEntity { get { return BrokerEntity.User; } }

        protected override string EntityRelativeUrl { get { return string.Empty; } }
        
        /// <summary>
        /// The only GET here; the user id travels in the path, not in a body.
        /// </summary>
        public async Task<UserResponse> GetUser(string userId)
        {
            // Example: userId "42" gives User/GetUser/42; the id is appended without encoding.
            string apiURI = EntityRelativeUrl + "User/GetUser/" + userId;
            return await getFromJSON<UserResponse>(apiURI);
        }

        /// <summary>
        /// Download user image
        /// </summary>
        /// <returns>Task<ImageDownloadResponse></returns>
        /// <param name="model">ImageDownloadRequest</param>
        public async Task<ImageDownloadResponse> DownloadUserPhoto(ImageDownloadRequest model)
        {
            // Download is a POST because the ImageDownloadRequest model is sent as JSON; the image
            // comes back inside ImageDownloadResponse.
            var apiURI = EntityRelativeUrl + "User/DownloadImage";
            return await postWithJSON<ImageDownloadRequest, ImageDownloadResponse>(apiURI, model);
        }

        /// <summary>
        /// Upload user image
        /// </summary>
        /// <returns>Task<ImageUserResponse></returns>
        /// <param name="model">ImageUserRequest</param>
        public async Task<ImageUserResponse> UploadUserPhoto(ImageUserRequest model)
        {
            var apiURI = EntityRelativeUrl + "User/UploadImage";
            // Uses postByteArray instead of postWithJSON, the only method here that does, so the
            // model is sent through a different inherited helper.
            return await postByteArray<ImageUserResponse>(apiURI, model);
        }
        
        public async Task<UserProfileUpdateResponse> UpdateUserProfile(UserProfileUpdateRequest model)
        {
            var apiURI = EntityRelativeUrl + "User/Update";

            // Returns only a code and message, so the caller keeps its own copy of the updated
            // profile.
            return await postWithJSON<UserProfileUpdateRequest,
                                      UserProfileUpdateResponse>(apiURI, model);
        }
        
        public async Task<ToggleFavoriteResponse> ToogleFavorite(ToggleFavoriteRequest model)
        {
            // One call both adds and removes; ToggleFavoriteResponse reports the resulting state
            // and the current favorites list.
            var apiURI = EntityRelativeUrl + "User/ToggleFavorite";

            return await postWithJSON<ToggleFavoriteRequest,
                                      ToggleFavoriteResponse>(apiURI, model);
        }

        public async Task<RemoveFavoritesResponse> RemoveFavorites(RemoveFavoritesRequest model)
        {
            // The reply carries the remaining favorites, letting the caller refresh its list
            // without calling GetFavorites again.
            var apiURI = EntityRelativeUrl + "User/RemoveFavorites";
            return await postWithJSON<RemoveFavoritesRequest, RemoveFavoritesResponse>(apiURI, model);
        }

        public async Task<GetFavoritesResponse> GetFavorites(GetFavoritesRequest model)
        {
            // Returns the favorites list itself, while GetFavoritesDetails below returns slot data
            // for them.
            var apiURI = EntityRelativeUrl + "User/GetFavorites";
            return await postWithJSON<GetFavoritesRequest, GetFavoritesResponse>(apiURI, model);
        }

        public async Task<GetFavoritesDetailsResponse> GetFavoritesDetails(GetFavoritesDetailsRequest model)
        {
            // The route is GetFavoriteDetails, singular, unlike the method name.
            var apiURI = EntityRelativeUrl + "User/GetFavoriteDetails";
            return await postWithJSON<GetFavoritesDetailsRequest, GetFavoritesDetailsResponse>(apiURI, model);
        }

        public async Task<GetNotificationsResponse> GetNotifications(GetNotificationsRequest model)
        {
            // The interpolated string has no placeholders, so it is the fixed route
            // User/GetNotifications.
            string apiURI = EntityRelativeUrl + $"User/GetNotifications";
            return await postWithJSON<GetNotificationsRequest,GetNotificationsResponse>(apiURI, model);
        }

        public async Task<ResetPasswordResponse> ResetPassword(ResetPasswordRequest model)
        {
            // Posts to the forgot-password email route; the reply holds only a code and a message.
            string apiURI = EntityRelativeUrl + $"User/SendForgotPasswordEmail";
            return await postWithJSON<ResetPasswordRequest, ResetPasswordResponse>(apiURI, model);
        }
    }
}
