using System;
using System.Security.Cryptography;
using System.Text;

namespace HealthBooking.Utilities
{
    public static class Encryption
    {
        /// <summary>
        /// Keyed hash (HMAC-SHA256, hex) of a password or a social id: the same input and key
        /// always give the same text, so it can be sent and compared instead of the input.
        /// </summary>
        public static string GenerateHash(string input, string key)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(key)))
            {
                return Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(input ?? string.Empty))).ToLowerInvariant();
            }
        }
    }
}
