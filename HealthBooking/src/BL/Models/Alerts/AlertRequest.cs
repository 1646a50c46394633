/*
 * Holds the country and app language sent with an alert request; the constructor copies both
 * values unchanged.
 */
namespace HealthBooking.BL.Models.Alerts
{
    public class AlertRequest
    {
        public string Country { get; set; }
        public string App_Language { get; set; }

        public AlertRequest(string country, string language)
        {
            Country = country;
            App_Language = language;
        }
    }
}
