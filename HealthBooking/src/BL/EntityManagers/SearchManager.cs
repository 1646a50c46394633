/*
 * Runs doctor search, place autocomplete, nearby lookup and the specialty list through
 * SearchBroker. Each method awaits one or more broker calls and checks the reply. It then calls
 * either the success or the error delegate of the supplied RequestHandler. Search and
 * GetAllSpecialities judge the reply by its response code. The autocomplete and nearby methods
 * judge it by a Status value instead, and their errors carry code -1 because those replies have no
 * response code.
 */
using System;
using System.Collections.Generic;

using HealthBooking.BL.Models.Search;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models.Search;
using HealthBooking.DAL.Brokerage;

namespace HealthBooking.BL.EntityManagers
{
    /// <summary>
    /// Search Manager search doctors with any parameters.
    /// </summary>
    public class SearchManager
    {
        public static async void Search(SearchRequest requestModel, DAL.RequestHandler<SearchResponse> requestHandler)
        {
            try
            {

                var result = await new SearchBroker().Search(requestModel);

                // Any other code becomes a RequestError carrying the server's code and message.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.SEARCH_SLOTS_RESULTS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                requestHandler.ExecuteErrorDelegate(requestError);
            }
        }

        public static async void AutoComplete(string searchInput, string languageCode, DAL.RequestHandler<AutocompleteResponse> requestHandler)
        {
            try
            {
                // The reply's status, not a numeric code, decides success; a failure passes the
                // reply's error_message with code -1.
                var result = await new SearchBroker().AutoComplete(searchInput, languageCode);

                if (result.status != Status.OK)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, -1, result.error_message));
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                requestHandler.ExecuteErrorDelegate(requestError);
            }

        }

        public static async void AutoCompleteLocal(string searchInput, string languageCode, double latitude, double longitude, DAL.RequestHandler<AutocompleteLocalResponse> requestHandler)
        {
            try
            {
                // Same checks as AutoComplete, with the position passed on to the broker.
                var result = await new SearchBroker().AutoCompleteLocal(searchInput, languageCode, latitude, longitude);

                if (result.status != Status.OK)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, -1, result.error_message));
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                requestHandler.ExecuteErrorDelegate(requestError);
            }

        }

        /// <summary>
        /// Queries each term in searchInput in turn with the same position and radius, and merges
        /// their results into one NearbyResponse.
        /// </summary>
        public static async void NearBy(string[] searchInput, double latitude, double longitude, int radius, DAL.RequestHandler<NearbyResponse> requestHandler)
        {
            try
            {
                // Starts as OK with an empty list, so an empty searchInput ends in success with no
                // results.
                var finalResult = new NearbyResponse(Status.OK, new List<GResult>());


                for (int i = 0; i < searchInput.Length; i++)
                {
                    // Calls are awaited one at a time, so the merged list keeps the order of
                    // searchInput.
                    var result = await new SearchBroker().NearBy(searchInput[i], latitude, longitude, radius);
                    if (result.status == Status.OK)
                    {
                        finalResult.results.AddRange(result.results);
                    }
                    // A query that found nothing leaves the status as it is, and so does a failure
                    // once results are gathered; an earlier failure is dropped if a later query
                    // succeeds.
                    if (result.status != Status.ZERO_RESULTS && (result.status == Status.OK || finalResult.results.Count == 0))
                        finalResult.status = result.status;
                }



                if (finalResult.status != Status.OK)
                {
                    // Worked cases: terms "a" and "b" both giving ZERO_RESULTS leave the status
                    // OK, so the caller gets success with an empty list; "a" failing and then "b"
                    // returning OK also ends in success. The error passes -1 and an empty message,
                    // so the failing status itself is not passed on.
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, -1, string.Empty));
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(finalResult);
            }
            catch (DAL.Base.RequestError requestError)
            {
                requestHandler.ExecuteErrorDelegate(requestError);
            }

        }

        public static async void GetAllSpecialities(DAL.RequestHandler<Models.Search.GetSpecialtiesResponse> requestHandler)
        {
            try
            {
                var result = await new SearchBroker().GetAllSpecialities();

                // The specialty list is accepted only with this code; any other code goes to the
                // error delegate with the server's message.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.DOCTOR_LIST_OF_SPECIALITIES)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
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
