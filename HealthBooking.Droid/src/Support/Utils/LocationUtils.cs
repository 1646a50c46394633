/*
 * Holds the coarse and fine location permissions, a map zoom level, and a reverse-geocoding helper
 * that turns a map coordinate into an Address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Widget;

namespace HealthBooking.Droid.Support.Utils
{
	public static class LocationUtils
	{
		public static readonly string[] PermissionsLocation =
		{
		Manifest.Permission.AccessCoarseLocation,
		Manifest.Permission.AccessFineLocation,
};

		public static readonly int MAP_ZOOM = 10;

		public static async Task<Address> ReverseGeocodeCurrentLocation(Context context, LatLng location)
		{
			Address address = null;

            try {
                Geocoder geocoder = new Geocoder(context);
                
                // Up to 10 candidates are requested and only the first is kept; an empty list or
                // any exception leaves the result null, so callers must handle null.
                IList<Address> addressList =
                    await geocoder.GetFromLocationAsync(location.Latitude, location.Longitude, 10);

                address = addressList.FirstOrDefault();
            }
            catch (Exception) {
                
            }
            
            return address;
		}
	}
}
