/*
 * Carries the outcome of a banner request: a numeric response code, a message and the banner
 * itself, all assigned as given by the single constructor.
 */
using HealthBooking.BL.Models.Banners;

namespace HealthBooking.DAL.Models.Banners
{
    public class ActiveBannerResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public Banner BannerDetails { get; set; }

        public ActiveBannerResponse(int responseCode, string responseMessage, Banner bannerDetails)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            BannerDetails = bannerDetails;
        }
    }
}
