/*
 * Holds a fixed list of five time labels, one of them a "Not available" entry, built once by the
 * static constructor.
 */
using HealthBooking.Droid.Models;
using System.Collections.Generic;

namespace HealthBooking.Droid.Support.Adapters
{
    public static class ListInfoRepository
    {
        static List<ListInfo> time;

        public static List<ListInfo> GetTime()
        {
            // Returns the same shared list on every call, so a change made by one caller is seen
            // by all.
            return time;
        }

        static ListInfoRepository()
        {
            time = new List<ListInfo>()
            {
                new ListInfo
                {
                    Name = "10 AM",
                },
                new ListInfo
                {
                    Name = "2 PM",
                },
                new ListInfo
                {
                    Name = "Not available",
                },
                new ListInfo
                {
                    Name = "5 PM",
                },
                new ListInfo
                {
                    Name = "8 PM",
                }
            };
        }
    }
}
