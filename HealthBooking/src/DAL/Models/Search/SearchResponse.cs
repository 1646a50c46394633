/*
 * Returns doctor-slot search hits as a list of SlotSearch entries plus a response code and
 * message; the constructor stores the list as passed.
 */
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Search
{
    public class SearchResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<SlotSearch> SearchResult { get; set; }

        public SearchResponse(int responseCode, string responseMessage, List<SlotSearch> searchResult)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            SearchResult = searchResult;
        }
    }
}
