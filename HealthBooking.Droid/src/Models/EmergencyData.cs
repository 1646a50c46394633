namespace HealthBooking.Droid.Models
{
    /// <summary>
    /// A country and a number of the EmergencyNumbers.json and CountryCodes.json assets.
    /// </summary>
    public class EmergencyData
    {
        public string name { get; set; }

        public string dial_code { get; set; }
    }
}
