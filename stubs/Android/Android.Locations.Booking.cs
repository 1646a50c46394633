// Stand-in for the parts of Android.Locations the booking screens name: an address's street, number and
// postal code (empty for the places table's towns), and the provider status of LocationListener callbacks.
namespace Android.Locations
{
    public partial class Address
    {
        public string Thoroughfare { get; set; }
        public string SubThoroughfare { get; set; }
        public string PostalCode { get; set; }
    }

    public enum Availability { OutOfService = 0, TemporarilyUnavailable = 1, Available = 2 }
}
