/*
 * Fetches travel alert data from a new AlertBroker on every call and reports the outcome through
 * the caller's RequestHandler rather than as a return value. A RequestError thrown by the broker
 * is caught and sent to the error delegate. Any other exception reaches whoever awaits the
 * returned Task. Three methods also check a status inside a response that did arrive before
 * calling the success delegate. GetAlertsForCountry compares ResponseCode with ALERTS_RESULTS, and
 * the two advisory methods compare api_status.reply.status with "ok".
 */
using HealthBooking.BL.Models.Alerts;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Models.Alerts;
using HealthBooking.Utilities;
using System.Threading.Tasks;

namespace HealthBooking.BL.EntityManagers
{
  public class AlertManager
  {
    /// <summary>
    /// The response goes straight to the success delegate with no status check, so only a thrown
    /// RequestError reaches the error delegate. The civil and terrorism methods work the same way.
    /// </summary>
    public static async Task GetSecurityAlertsForCountry (string ccDestination, RequestHandler<TerrorismResponse> requestHandler)
    {
      try {
        var response = await new AlertBroker ().GetSecurityAlerts (ccDestination);
        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    public static async Task GetCivilAlertsForCountry (string ccDestination, RequestHandler<TerrorismResponse> requestHandler)
    {
      try {
        var response = await new AlertBroker ().GetCivilAlerts (ccDestination);
        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    public static async Task GetAlertsForCountry (AlertRequest alertRequestModel, RequestHandler<AlertResponse> requestHandler)
    {
      try {
        var response = await new AlertBroker().GetAlerts(alertRequestModel);
        // Any code other than ALERTS_RESULTS becomes a RequestError tagged with
        // BrokerEntity.Alerts that carries the server's code and message. The return keeps the
        // success delegate from also running.
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.ALERTS_RESULTS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.Alerts, response.ResponseCode, response.ResponseMessage));
          return;
        }

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    public static async Task GetTravelAdvisoryForCountry (string countryCode, RequestHandler<TravelAdvisoryResponse> requestHandler)
    {
      try {
        var response = await new AlertBroker ().GetTravelAdvisory (countryCode);
        // string.Equals is ordinal and case-sensitive, so only the exact text "ok" counts as
        // success. A status such as "error" or "OK" sends reply.code and reply.note to the error
        // delegate.
        if (!response.api_status.reply.status.Equals ("ok")) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.Alerts, response.api_status.reply.code, response.api_status.reply.note));
          return;
        }
        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    public static async Task GetTerrorismAlertsForCountry (string ccDestination, RequestHandler<TerrorismResponse> requestHandler)
    {
      try {
        var response = await new AlertBroker().GetTerrorismAlerts (ccDestination);
        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    /// <summary>
    /// This uses the same "ok" status check as GetTravelAdvisoryForCountry but queries with both
    /// the origin and the destination country codes.
    /// </summary>
    public static async Task GetPreTravelAlertsForCountry (string ccOrigin, string ccDestination, RequestHandler<TravelAdvisoryResponse> requestHandler)
    {
      try {
        var response = await new AlertBroker ().GetPreTravelAlerts (ccOrigin, ccDestination);
        if (!response.api_status.reply.status.Equals ("ok")) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.Alerts, response.api_status.reply.code, response.api_status.reply.note));
          return;
        }
        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }
  }
}
