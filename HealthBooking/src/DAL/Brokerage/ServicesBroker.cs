/*
 * Searches services by posting the requested languages to Services/GetAll and returning the
 * envelope's ServiceSearchResponse; errors surface as RequestError tagged BrokerEntity.Service.
 */
using System;
using System.Threading.Tasks;
using HealthBooking.BL.Models.Services;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models.Search;

namespace HealthBooking.DAL.Brokerage 
{
    public class ServicesBroker : BaseEntityBroker
    {
        protected override BrokerEntity BrokerEntity => BrokerEntity.Service;

        protected override string EntityRelativeUrl => "";

        public async Task<ServiceSearchResponse> Search(GetAllServicesRequest model)
        {
            var url = EntityRelativeUrl + "Services/GetAll";
            return await postWithJSON<GetAllServicesRequest, ServiceSearchResponse>(url, model);
        }
    }
}
