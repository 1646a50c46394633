using System.Globalization;
using System.Net;
using HealthBooking.BL.Models.Search;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models.Search;
using HealthBooking.Utilities;
using System.Threading.Tasks;

namespace HealthBooking.DAL.Brokerage
{
    /// <summary>
    /// Defines the <see cref="SearchBroker" />
    /// </summary>
    public class SearchBroker : BaseEntityBroker
    {
        /// <summary>
        /// Gets or sets the BrokerEntity
        /// </summary>
        protected override BrokerEntity BrokerEntity { get { return BrokerEntity.User; } }



        /// <summary>
        /// Gets or sets the EntityRelativeUrl
        /// </summary>
        protected override string EntityRelativeUrl { get { return string.Empty; } }

        public async Task<SearchResponse> Search(SearchRequest model)
        {
            var apiURI = EntityRelativeUrl + "Slots/SlotSearch";

            return await postWithJSON<SearchRequest, SearchResponse>(apiURI, model);
        }

        /// <summary>
        /// The GetAllSpecialities
        /// </summary>
        /// <returns>The <see cref="GetSpecialtiesResponse"/></returns>
        public async Task<GetSpecialtiesResponse> GetAllSpecialities()
        {
            var apiURI = EntityRelativeUrl + "Doctors/GetAllSpecialities";

            return await getFromJSON<GetSpecialtiesResponse>(apiURI);
        }

        /// <summary>
        /// The AutoComplete
        /// </summary>
        /// <param name="searchInput">The searchInput<see cref="string"/></param>
        /// <param name="languageCode">The languageCode<see cref="string"/></param>
        /// <returns>The <see cref="Task{AutocompleteResponse}"/></returns>
        public async Task<AutocompleteResponse> AutoComplete(string searchInput, string languageCode)
        {
            // The argument order must match the placeholders in GooglePlacesApiAutoCompletePath.
            // The search input is URL-encoded and the language code is not.
            string apiURI = string.Format(AppUtils.GooglePlacesApiAutoCompletePath, AppUtils.iOSGooglePlacesApiAutoCompleteKey, WebUtility.UrlEncode(searchInput), languageCode);

            // A Places reply is not wrapped in the backend's package, so the unwrapped reader is
            // used.
            return await getFromJSONWithoutPackage<AutocompleteResponse>(apiURI);
        }

        /// <summary>
        /// The AutoCompleteLocal
        /// </summary>
        /// <param name="searchInput">The searchInput<see cref="string"/></param>
        /// <param name="languageCode">The languageCode<see cref="string"/></param>
        /// <param name="latitude">The latitude<see cref="double"/></param>
        /// <param name="longitude">The longitude<see cref="double"/></param>
        /// <returns>The <see cref="Task{AutocompleteLocalResponse}"/></returns>
        public async Task<AutocompleteLocalResponse> AutoCompleteLocal(string searchInput, string languageCode, double latitude, double longitude)
        {
            // As in AutoComplete, with latitude and longitude added as the fourth and fifth format
            // arguments to bias the results.
            string apiURI = string.Format(CultureInfo.InvariantCulture, AppUtils.GooglePlacesApiLocalAutoCompletePath, AppUtils.iOSGooglePlacesApiAutoCompleteKey, WebUtility.UrlEncode(searchInput), languageCode, latitude, longitude);

            return await getFromJSONWithoutPackage<AutocompleteLocalResponse>(apiURI);
        }
        
        /// <summary>
        /// The NearBy
        /// </summary>
        /// <param name="searchInput">The searchInput<see cref="string"/></param>
        /// <param name="latitude">The latitude<see cref="double"/></param>
        /// <param name="longitude">The longitude<see cref="double"/></param>
        /// <param name="radius">The radius<see cref="int"/></param>
        /// <returns>The <see cref="Task{NearbyResponse}"/></returns>
        public async Task<NearbyResponse> NearBy(string searchInput, double latitude, double longitude, int radius)
        {
            // Here the order is key, latitude, longitude, radius and then the encoded input, which
            // differs from the autocomplete calls.
            string apiURI = string.Format(CultureInfo.InvariantCulture, AppUtils.GooglePlacesApiNearbyPath, AppUtils.iOSGooglePlacesApiAutoCompleteKey, latitude, longitude, radius, WebUtility.UrlEncode(searchInput));

            return await getFromJSONWithoutPackage<NearbyResponse>(apiURI);
        }
    }
}
