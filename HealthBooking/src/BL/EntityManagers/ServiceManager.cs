using System;

using HealthBooking.BL.Models.Services;
using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Models.Search;

namespace HealthBooking.BL.EntityManagers
{
    /// <summary>
    /// Services Manager search for doctors, by Services
    /// </summary>
	public class ServiceManager
	{
        /// <summary>
        /// Code 153 is the only success for a service search.
        /// </summary>
        public static async void Search(GetAllServicesRequest requestModel, DAL.RequestHandler<ServiceSearchResponse> requestHandler)
        {
            try
            {
                var result = await new ServicesBroker().Search(requestModel);

                // Errors here are tagged Service, unlike the search managers.
                if (result.ResponseCode != 153)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(DAL.Brokerage.Base.BrokerEntity.Service, result.ResponseCode, result.ResponseMessage));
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
