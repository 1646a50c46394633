/*
 * Holds one place of work: an identifier, the employer's name, country, address and a Location,
 * all copied unchanged by the single constructor.
 */
using System;

namespace HealthBooking.BL.Models.Appointements
{
    public class Workplace
    {
        public String Id { get; set; }
        public String Employer { get; set; }
        public String Country { get; set; }
        public String Address { get; set; }
        public Location Location { get; set; }

        /// <summary>
        /// The parameters share the property names, so the this. prefix is what makes each
        /// assignment target the property rather than the parameter.
        /// </summary>
        public Workplace(string Id, string Employer, string Country, string Address, Location Location)
        {
            this.Id = Id;
            this.Employer = Employer;
            this.Country = Country;
            this.Address = Address;
            this.Location = Location;
        }
    }
}
