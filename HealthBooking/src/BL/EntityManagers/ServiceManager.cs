/*
 * Sends a services request through a new ServicesBroker and reports the reply through the handler.
 * The service-list success code passes the response on, and any other code becomes a RequestError
 * carrying the server's code and message. A thrown RequestError is forwarded unchanged.
 */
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
        public static async void Search(GetAllServicesRequest requestModel, DAL.RequestHandler<ServiceSearchResponse> requestHandler)
        {
            try
            {
                var result = await new ServicesBroker().Search(requestModel);

                // Errors here are tagged Service, unlike the search managers.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.SERVICE_GET_ALL_SUCCESS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(DAL.Brokerage.Base.BrokerEntity.Service, result.ResponseCode, result.ResponseMessage));
					// Returning here stops the success delegate from also firing after an error.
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
