/*
 * Enumerates five search outcome states, with OK first at zero.
 */
namespace HealthBooking.DAL.Models.Search
{
    public enum Status
    {
        OK,
        ZERO_RESULTS,
        OVER_QUERY_LIMIT,
        REQUEST_DENIED,
        INVALID_REQUEST
    }
}
