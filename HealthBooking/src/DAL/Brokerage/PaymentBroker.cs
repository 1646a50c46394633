/*
 * Creates a purchase by posting a PurchaseRequest as JSON to Payments/CreatePurchase and returning
 * the envelope's data; failures come back as RequestError tagged BrokerEntity.Payment.
 */
using System;
using System.Threading.Tasks;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models.Doctor;
using HealthBooking.DAL.Models.Payments;

namespace HealthBooking.DAL.Brokerage
{
    public class PaymentBroker : BaseEntityBroker
    {
        protected override BrokerEntity BrokerEntity => BrokerEntity.Payment; 

        protected override string EntityRelativeUrl => "";

        public async Task<PurchaseResponse> CreatePurchase(PurchaseRequest model)
        {
            var url = EntityRelativeUrl + "Payments/CreatePurchase";

            return await postWithJSON<PurchaseRequest, PurchaseResponse>(url, model);
        }
    }
}
