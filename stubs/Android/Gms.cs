// Stand-in for Google Play services (Android.Gms.*): map model types.
namespace Android.Gms.Maps.Model
{
    public partial class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; }
        public double Longitude { get; }
        public override string ToString() => $"lat/lng: ({Latitude},{Longitude})";
    }
}
