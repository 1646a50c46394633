using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace HealthBooking.Utilities
{
    /// <summary>
    /// Rules for the fields of the sign-in, registration and profile forms.
    /// </summary>
    public static class ValidateFields
    {
        public const int MinimumAge = 18;
        public const int MinimumPasswordLength = 6;

        public static bool MandatoryField(string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }

        public static bool MandatoryNameIsValid(string name)
        {
            return MandatoryField(name) && name.Trim().Length >= 2;
        }

        public static bool MandatoryEmailIsValid(string email)
        {
            return MandatoryField(email) && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        public static bool MandatoryPasswordIsValid(string password)
        {
            return MandatoryField(password) && password.Length >= MinimumPasswordLength;
        }

        /// <summary>
        /// The birthday is kept as ticks.
        /// </summary>
        public static bool MandatoryBirthdayIsValid(long birthday)
        {
            return birthday > 0 && MandatoryBirthdayIsValid(new DateTime(birthday));
        }

        /// <summary>
        /// Valid when the person is at least MinimumAge years old today.
        /// </summary>
        public static bool MandatoryBirthdayIsValid(DateTime birthday)
        {
            return birthday.Date <= DateTime.Today.AddYears(-MinimumAge);
        }

        public static bool MandatoryCountryIsValid(string country)
        {
            return MandatoryField(country);
        }

        public static bool MandatoryLanguagesIsValid(string[] languages)
        {
            return languages != null && languages.Any(MandatoryField);
        }

        public static bool MandatoryLanguagesIsValid(string languages)
        {
            return MandatoryField(languages);
        }

        /// <summary>
        /// Digits, with an optional leading '+', between 6 and 15 of them.
        /// </summary>
        public static bool MandatoryPhoneIsValid(string phone)
        {
            return MandatoryField(phone) && Regex.IsMatch(phone.Replace(" ", string.Empty), @"^\+?\d{6,15}$");
        }

        /// <summary>
        /// Empty, or digits only.
        /// </summary>
        public static bool OptionalNumberIsValid(string number)
        {
            return string.IsNullOrWhiteSpace(number) || Regex.IsMatch(number.Trim(), @"^\d+$");
        }
    }
}
