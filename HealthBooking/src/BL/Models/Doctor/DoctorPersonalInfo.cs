/*
 * Holds a doctor's personal details, turning the birthday text into a tick count at construction.
 */
using System;
using HealthBooking.BL.Enum;

namespace HealthBooking.BL.Models.Doctor
{
    public class DoctorPersonalInfo
    {
        public string Name { get; set; }

        public Gender Gender { get; set; }

        /// <summary>
        /// Birthday keeps DateTime ticks, 100-nanosecond units counted from the start of year 1.
        /// </summary>
        public long Birthday { get; set; }

        public string Country { get; set; }

        public string[] Languages { get; set; }

        public string PhoneNumber { get; set; }

        public DoctorPersonalInfo(string name, Gender gender, string birthday,
            string country, string[] languages, string phoneNumber)
        {
            // Parsing uses the invariant culture, where numeric dates read month first; unparsable
            // text throws FormatException and null throws ArgumentNullException, before any
            // property is assigned.
            var birthdayTicks = DateTime.Parse(birthday, System.Globalization.CultureInfo.InvariantCulture).Ticks;
            Name = name;
            Gender = gender;
            Birthday = birthdayTicks;
            Country = country;
            Languages = languages;
            PhoneNumber = phoneNumber; 
        }
    }
}
