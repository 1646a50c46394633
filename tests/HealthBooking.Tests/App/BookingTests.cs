using System;
using HealthBooking.BL.Enum;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Login;
using HealthBooking.BL.Models.Profile;
using HealthBooking.DAL;
using HealthBooking.DAL.Models;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.Tests.Server;
using HealthBooking.Utilities;
using Stubs;
using Stubs.Device;
using Xunit;
using Xunit.Abstractions;

namespace HealthBooking.Tests.App
{
    [Collection("Phone")]
    public class BookingTests
    {
        readonly ITestOutputHelper output;
        public BookingTests(ITestOutputHelper output) { this.output = output; }

        /// <summary>
        /// A phone at Home with a signed-in patient whose profile is complete: registered and updated
        /// through the shared layer on the phone's main thread, so the user is kept in the phone's database.
        /// </summary>
        static Phone SignedInPhone()
        {
            TestServer.EnsureStarted();
            var phone = new Phone();
            phone.Start();
            var email = "booker-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            string failure = null;
            Host.Post(() => LoginManager.UserRegistration(new UserRegistrationRequest(email, Encryption.GenerateHash("secret123", AppUtils.PrivateKey)),
                new RequestHandler<UserLoginResponse>(r => UserManager.UpdateUserProfileInfo(
                    new UserProfileUpdateRequest(r.UserLoginDetails.Id, email, "Paula Booker", Gender.FEMALE, new DateTime(1990, 5, 4).Ticks, "Portugal", new[] { "en" }, "912345678", "", 0),
                    new RequestHandler<UserProfileUpdateResponse>(_ => { }, e => failure = e.Message)), e => failure = e.Message)));
            Host.Looper.Pump();
            Assert.Null(failure);
            Assert.True(UserManager.Instance.ActiveUser.IsProfileComplete());
            return phone;
        }

        [Fact]
        public void Explore()
        {
            Environment.SetEnvironmentVariable("HEALTHBOOKING_LOCATION", "38.7223,-9.1393");
            var phone = SignedInPhone();
            phone.Run("tap RelativeFindDoctor");
            phone.Run("screen");
            foreach (var c in new[] { "press lvSearch 1 btnBook", "tap id_btn_seemore", "back", "tap btnBook" , "tap btnOk", "type et_card_number 4242424242424242", "type et_expiry_date 12/30", "type et_cvc 123", "tap confirm", "screen" })
            { output.WriteLine("> " + c); output.WriteLine(phone.Run(c)); }
            foreach (var v in new[] { "warningTxt", "progressBar" }) { var w = phone.Top.FindViewById(Host.ResourceId("Id", v)); output.WriteLine(v + " " + w?.Visibility + " " + (w as Android.Widget.TextView)?.Text); }
        }
    }
}
