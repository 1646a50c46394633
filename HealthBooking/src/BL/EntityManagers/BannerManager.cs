/*
 * Passes the server's active banner to the caller, or an error, through a RequestHandler's
 * delegates. It awaits BannerBroker, checks the response code, and calls exactly one of the
 * success or error delegates.
 */
using System;

using HealthBooking.DAL.Brokerage;

namespace HealthBooking.BL.EntityManagers
{
    public class BannerManager
    {
        /// <summary>
        /// Any code but the success code is reported as a Banner error.
        /// </summary>
        public static async void GetActiveBanner(DAL.RequestHandler<DAL.Models.Banners.ActiveBannerResponse> requestHandler)
        {
            try
            {
                var result = await new BannerBroker().GetActiveBanner();

                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.BANNER_GET_ACTIVE_SUCCESS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(DAL.Brokerage.Base.BrokerEntity.Banner, result.ResponseCode, result.ResponseMessage));
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                requestHandler.ExecuteErrorDelegate(requestError);
            }
        }
    }
}
