/*
 * Carries the language list that ServicesBroker.Search posts to Services/GetAll.
 */
namespace HealthBooking.BL.Models.Services
{
    public class GetAllServicesRequest
    {
        public string[] Languages { get; set; }


        public GetAllServicesRequest(string[] languages)
        {
            Languages = languages;
        }
    }
}
