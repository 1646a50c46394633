/*
 * Builds a login payload whose lowercase properties are what Json.NET writes. The PascalCase
 * getters, marked JsonIgnore, give callers the credential to use without adding it to the JSON.
 */
using HealthBooking.BL.Enum;
using Newtonsoft.Json;

namespace HealthBooking.BL.Models.Login
{
    public class LoginRequest
    {
        public string email { get; private set; }
        public string password { get; private set; }

        public string socialComminitySecurityCode { get; private set; }

        /// <summary>
        /// Holds the enum's name from ToString(), not its numeric value.
        /// </summary>
        public string loginType { get; private set; }

        [JsonIgnore]
        public LoginTypeDetail localLoginType { get; private set; }

        [JsonIgnore]
        public string Email { get { return email; } }

        /// <summary>
        /// Returns password for the email login type and the social security code for any other.
        /// For example, a token-only request with a non-email type yields that token.
        /// </summary>
        [JsonIgnore]
        public string Password { get { return localLoginType == LoginTypeDetail.email ? password : socialComminitySecurityCode; } }

        /// <summary>
        /// The shorter overloads chain to the full one and fill any missing values with empty
        /// strings, never null.
        /// </summary>
        public LoginRequest(LoginType loginType, LoginTypeDetail localLoginType) : this(loginType, localLoginType, "", "", "") { }
        public LoginRequest(LoginType loginType, LoginTypeDetail localLoginType, string securityToken) : this(loginType, localLoginType, "", "", securityToken) { }
        public LoginRequest(LoginType loginType, LoginTypeDetail localLoginType, string email, string password) : this(loginType, localLoginType, email, password, "") { }
        public LoginRequest(LoginType loginType, LoginTypeDetail localLoginType, string email, string password, string socialComminitySecurityCode)
        {
            this.loginType = loginType.ToString();
            this.localLoginType = localLoginType;
            this.email = email;
            this.password = password;
            this.socialComminitySecurityCode = socialComminitySecurityCode;
        }

    }
}
