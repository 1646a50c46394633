/*
 * Sends a purchase request to PaymentBroker and reports the reply through a RequestHandler. It
 * awaits the broker, compares the response code, and calls either the success or the error
 * delegate once.
 */
using System;

using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Models.Payments;

namespace HealthBooking.BL.EntityManagers
{
    /// <summary>
    /// Payments manager deals with requests to the payment gateway.
    /// </summary>
    public class PaymentsManager
    {
        public static async void CreatePurchase(PurchaseRequest requestModel, DAL.RequestHandler<PurchaseResponse> requestHandler)
        {
            try
            {
                var result = await new PaymentBroker().CreatePurchase(requestModel);

                // Any other response code is passed to the error delegate with the server's code
                // and message, tagged with the Search entity.
                if (result.ResponseCode != 116)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(DAL.Brokerage.Base.BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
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
