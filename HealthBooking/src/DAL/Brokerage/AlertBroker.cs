/*
 * Fetches travel-safety data: three methods query an event feed for a country after putting a
 * bearer token on the inherited client, one reads a travel advisory by country code, one asks for
 * entry requirements between an origin and a destination, and GetAlerts posts an AlertRequest to
 * the app's own Alerts route. External calls go through the inherited getFromJSONExternal and the
 * internal one through postWithJSON. The authorization header is assigned just before each request
 * that needs one.
 */
using HealthBooking.BL.Models.Alerts;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models.Alerts;
using HealthBooking.Utilities;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace HealthBooking.DAL.Brokerage
{
    public class AlertBroker : BaseEntityBroker
    {
        protected override BrokerEntity BrokerEntity { get { return BrokerEntity.User; } }
        
        /// <summary>
        /// Empty, so each internal route is used exactly as written, for example Alerts/GetAlerts.
        /// </summary>
        protected override string EntityRelativeUrl { get { return string.Empty; } }
        
        //Security & Civil Alerts
        string SecurityApiURL = AppUtils.WebAddress("https://api.predicthq.com/v1/events/?category=disasters&country="); 
        /// <summary>
        /// Callers append a country code directly after the trailing country parameter of these
        /// query strings, so each address has to end with that parameter and its equals sign.
        /// </summary>
        string CivilApiURL = AppUtils.WebAddress("https://api.predicthq.com/v1/events/?category=severe-weather&country=");
        
        
        //Terrorism 
        string TerrorismApiURL = AppUtils.WebAddress("https://api.predicthq.com/v1/events/?category=terror&country=");
        
        //Travel Advisory
        string TravelApiURL = AppUtils.WebAddress("https://www.travel-advisory.info/api");
        
        /// <summary>
        /// Base for the entry-requirements route; GetPreTravelAlerts adds the path segment and the
        /// origin-destination pair after it.
        /// </summary>
        string PreTravelApiURL = AppUtils.WebAddress("https://api.joinsherpa.com/v2/");
         
        public async Task<TerrorismResponse> GetSecurityAlerts(string ccDestination )
        {
            

            // Example: ccDestination "FR" is appended with no encoding, so the query ends with
            // country=FR.
            string getCountryDataURI = SecurityApiURL + ccDestination;
            // DefaultRequestHeaders belong to the client object, so this token stays on it for any
            // later request made through the same client.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AppUtils.TerrorismAPIkey);

            return await getFromJSONExternal<TerrorismResponse>(getCountryDataURI);
        }

        public async Task<TerrorismResponse> GetCivilAlerts(string ccDestination)
        {
            
            // Same pattern as GetSecurityAlerts, but built on the CivilApiURL query and sharing
            // the same token from AppUtils.
            string getCountryDataURI = CivilApiURL + ccDestination;
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AppUtils.TerrorismAPIkey);

            return await getFromJSONExternal<TerrorismResponse>(getCountryDataURI);
        }

        public async Task<AlertResponse> GetAlerts(AlertRequest model)
        {
            // Relative route resolved by postWithJSON, unlike the absolute addresses the other
            // methods use.
            var apiURI = EntityRelativeUrl + "Alerts/GetAlerts";

            return await postWithJSON<AlertRequest, AlertResponse>(apiURI, model);
        }

        public async Task<TravelAdvisoryResponse> GetTravelAdvisory(string countryCode)
        {
            // Example: countryCode "DE" gives TravelApiURL followed by ?countrycode=DE; this
            // method sets no authorization header of its own.
            var apiURI = TravelApiURL + "?countrycode=" + countryCode;

            return await getFromJSONExternal<TravelAdvisoryResponse>(apiURI);
        }
        
        public async Task<TerrorismResponse> GetTerrorismAlerts(string ccDestination )
        {
            string getCountryDataURI = TerrorismApiURL + ccDestination;
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AppUtils.TerrorismAPIkey);

            return await getFromJSONExternal<TerrorismResponse>(getCountryDataURI);
            
        }

        public async Task<TravelAdvisoryResponse> GetPreTravelAlerts(string ccOrigin, string ccDestination )
        {
            // Example: origin "US" and destination "FR" produce entry-requirements/US-FR after
            // PreTravelApiURL.
            string getPreTravelDataURI = PreTravelApiURL + "entry-requirements/" + ccOrigin + "-" + ccDestination;
            // Switches the client to the Basic scheme, replacing any bearer token set by the other
            // methods.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", "{{Sherpa-API-Key}}");

            return await getFromJSONExternal<TravelAdvisoryResponse>(getPreTravelDataURI );
        }
    }
}
