namespace HealthBooking.Droid.Models
{
    /// <summary>
    /// A kind of nearby place the user can look for ("hospital", "pharmacy"), and whether it is
    /// chosen (every kind is, until the user unticks it).
    /// </summary>
    public class ServiceData
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public bool Active { get; set; } = true;

        public ServiceData(string name, string type)
        {
            Name = name;
            Type = type;
        }
    }
}
