using System;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Login;
using HealthBooking.BL.Models.Profile;
using HealthBooking.DAL;
using HealthBooking.DAL.Models;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Tests.Server;
using HealthBooking.Utilities;
using Stubs;
using Stubs.Device;

namespace HealthBooking.Tests.App
{
    /// <summary>Signed-in patients for the screens that need one, made through the shared layer as the app makes them.</summary>
    static class Patients
    {
        // As the sign-in screen sends it: hashed with the app's key.
        public static readonly string Password = Encryption.GenerateHash("Secret123", AppUtils.PrivateKey);

        public static string NewEmail() => "rita." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.org";

        /// <summary>A call of the shared layer, waited for; an error fails the test.</summary>
        public static T Call<T>(Action<RequestHandler<T>> call) => TestServer.Ok(call).GetAwaiter().GetResult();

        /// <summary>
        /// A phone at Home with a new patient signed up as the sign-in and registration screens do, so the phone's
        /// database keeps the user: a complete profile, and a photo if asked.
        /// </summary>
        public static (Phone phone, string userId) SignedIn(string email = null, bool photo = false)
        {
            TestServer.EnsureStarted();
            var phone = new Phone();
            phone.Start();
            email = email ?? NewEmail();
            var id = Call<UserLoginResponse>(h => LoginManager.UserRegistration(new UserRegistrationRequest(email, Password), h)).UserLoginDetails.Id;
            Call<UserProfileUpdateResponse>(h => UserManager.UpdateUserProfileInfo(new UserProfileUpdateRequest(id, email, "Rita Sousa",
                Gender.FEMALE, new DateTime(1990, 5, 1).Ticks, "Portugal", new[] { "pt", "en" }, "912345678", "123456789", 0), h));
            if (photo) UserManager.UpdateProfilePhoto(Host.BlankPhoto, new ImageUtils(), null).Wait();
            return (phone, id);
        }
    }
}
