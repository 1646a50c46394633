// Stand-in for Xamarin.Essentials' distance between two locations (great circle, as Essentials computes it).
using System;

namespace Xamarin.Essentials
{
    public enum DistanceUnits { Kilometers, Miles }

    public partial class Location
    {
        public static double CalculateDistance(Location locationStart, Location locationEnd, DistanceUnits units)
        {
            double km = Stubs.Host.DistanceKm(locationStart.Latitude, locationStart.Longitude, locationEnd.Latitude, locationEnd.Longitude);
            return units == DistanceUnits.Kilometers ? km : km / 1.609344;
        }
    }
}
