/*
 * Process-wide settable token strings, shared by all code that reads or writes them.
 */
namespace HealthBooking.Utilities
{
    public static class Globals
    {
        public static class NetworkHeader
        {
            public static string SC_SSO_TOKEN { get; set; }
            public static string SC_ACCESS_TOKEN { get; set; }
        }
    }
}
