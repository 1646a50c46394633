/*
 * Holds a service's location, minimum and maximum wait times and cost. The empty constructor
 * leaves Location null and the numbers at 0, to be filled through the setters afterwards.
 */
using HealthBooking.BL.Models.Appointements;

namespace HealthBooking.Utilities.Models
{
    public class ServiceData
    {
        public Location Location { get; set; }
        public int MinWaitTime { get; set; }
        public int MaxWaitTime { get; set; }
        public double Cost { get; set; }

        public ServiceData()
        {

        }

        public ServiceData(Location location, int minWaitTime, int maxWaitTime, double cost)
        {
            Location = location;
            MinWaitTime = minWaitTime;
            MaxWaitTime = maxWaitTime;
            Cost = cost;
        }
    }
}
