namespace HealthBooking.Droid.Models
{
    /// <summary>
    /// A country of the country_coords.json asset: its name, its two-letter code and its centre.
    /// </summary>
    public class CountryInfo
    {
        public string Name { get; set; }

        public string Country { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
