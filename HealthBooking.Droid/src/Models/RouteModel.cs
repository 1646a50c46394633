using System.Collections.Generic;

namespace HealthBooking.Droid.Models
{
    /// <summary>
    /// The part of a Google Directions answer the appointment map reads: each route's encoded line.
    /// </summary>
    public class RouteModel
    {
        public List<Route> routes { get; set; } = new List<Route>();

        public class Route
        {
            public Polyline overview_polyline { get; set; }
        }

        public class Polyline
        {
            public string points { get; set; }
        }
    }
}
