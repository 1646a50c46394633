using HealthBooking.BL.Models.Login;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models;
using System;
using System.Threading.Tasks;

namespace HealthBooking.DAL.Brokerage
{
    /// <summary>
    /// Defines the <see cref="LoginBroker" />
    /// </summary>
    public class LoginBroker : BaseEntityBroker
    {
        /// <summary>
        /// Gets or sets the BrokerEntity
        /// </summary>
        protected override BrokerEntity BrokerEntity { get { return BrokerEntity.User; } }

        /// <summary>
        /// Gets or sets the EntityRelativeUrl
        /// </summary>
        protected override string EntityRelativeUrl { get { return string.Empty; } }

        /// <summary>
        /// The PerformUserRegistration
        /// </summary>
        /// <param name="model">The model<see cref="UserRegistrationRequest"/></param>
        /// <returns>The <see cref="Task{UserLoginResponse}"/></returns>
        public async Task<UserLoginResponse> PerformUserRegistration(UserRegistrationRequest model)
        {
            // Registration returns the same UserLoginResponse as a login.
            var apiURI = EntityRelativeUrl + "Authentication/Register";

            return await postWithJSON<UserRegistrationRequest, UserLoginResponse>(apiURI, model);
        }

        /// <summary>
        /// The Login
        /// </summary>
        /// <param name="model">The model<see cref="LoginRequest"/></param>
        /// <returns>The <see cref="Task{UserLoginResponse}"/></returns>
        public async Task<UserLoginResponse> Login(LoginRequest model)
        {
            // Password login for users. Doctors use LoginDoctor, which calls a separate endpoint.
            var apiURI = EntityRelativeUrl + "Authentication/Login";

            return await postWithJSON<LoginRequest, UserLoginResponse>(apiURI, model);
        }
        
        /// <summary>
        /// Login through QuickLoginRequest on its own endpoint. It yields the same
        /// UserLoginResponse as a normal login.
        /// </summary>
        public async Task<UserLoginResponse> QuickLogin(QuickLoginRequest model)
        {
            var apiURI = EntityRelativeUrl + "Authentication/QuickLogin";

            return await postWithJSON<QuickLoginRequest,
                                    UserLoginResponse>(apiURI, model);
        }
        
        /// <summary>
        /// Doctors authenticate on a separate controller and get DoctorLoginResponse back.
        /// </summary>
        public async Task<DoctorLoginResponse> LoginDoctor(DoctorLoginRequest model)
        {
            var apiURI = EntityRelativeUrl + "DoctorAuthentication/Login";

            return await postWithJSON<DoctorLoginRequest, DoctorLoginResponse>(apiURI, model);
        }
    }
}
