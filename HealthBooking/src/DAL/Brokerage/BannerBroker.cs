/*
 * Fetches the active banner by GET through getFromJSON, so server error codes come back as
 * RequestError tagged BrokerEntity.Banner.
 */
using System;
using System.Threading.Tasks;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models.Banners;

namespace HealthBooking.DAL.Brokerage
{
    public class BannerBroker : BaseEntityBroker
    {
        protected override BrokerEntity BrokerEntity => BrokerEntity.Banner;

        /// <summary>
        /// Empty, so each path is relative to the client's base address.
        /// </summary>
        protected override string EntityRelativeUrl => "";

        public async Task<ActiveBannerResponse> GetActiveBanner()
        {
            var url = EntityRelativeUrl + "Banner/GetActiveBanner";

            return await getFromJSON<ActiveBannerResponse>(url);
        }
    }
}
