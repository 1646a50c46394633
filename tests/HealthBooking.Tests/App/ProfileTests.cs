/*
 * Covers the "My profile" screens for signed-in patients made by `Patients.SignedIn`. Server state
 * is read back by signing in again through the shared layer. One test shows a photo uploaded from
 * one phone being downloaded on a new phone. Others cover editing with good and bad input, logout
 * from two entry points, and the change-password and medical-history screens. The last polls the
 * push hub's registrations, since that work finishes off the main thread.
 */
using System.Threading.Tasks;
using HealthBooking.BL;
using HealthBooking.BL.Enum;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Login;
using HealthBooking.BL.Models.Users;
using HealthBooking.DAL;
using HealthBooking.DAL.Models;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using Stubs;
using Stubs.Device;
using WindowsAzure.Messaging;
using Xunit;
using static HealthBooking.Tests.App.Patients;

namespace HealthBooking.Tests.App
{
    /// <summary>My profile: view, edit, log out, and the screens its menu opens.</summary>
    [Collection("Phone")]
    public class ProfileTests
    {

        /// <summary>
        /// The account entry of Home's side menu: it opens the profile when signed in, and sign-in
        /// when not.
        /// </summary>
        static string OpenProfile(Phone phone)
        {
            phone.Run("tap MenuButton");
            return phone.Run("tap txtAccount");
        }

        [Fact]
        public void Job23_ProfileShowsTheUserAndDownloadsTheirPhotoOnANewPhone()
        {
            var email = NewEmail();
            // The first phone signs the user up and uploads a photo; that phone is then left
            // unused.
            SignedIn(email, photo: true);
            // Another phone: the same user signs in there, where no photo is kept yet.
            var phone = new Phone();
            phone.Start();
            // Signs in on the new phone through the shared layer, so the app sees an active user
            // without a local photo.
            Call<UserLoginResponse>(h => LoginManager.Login(new LoginRequest(LoginType.LoginTypeDefault, LoginTypeDetail.Normal, email, Password), h));
            Assert.False(ImageUtils.UserProfilePhotoExists());

            var screen = OpenProfile(phone);

            Assert.StartsWith("screen ProfileActivity", screen);
            Assert.Contains("CircularImageView imageUser image bitmap 64x64", screen);
            // Opening the profile downloaded the photo and kept it on the phone.
            Assert.True(ImageUtils.UserProfilePhotoExists());
            Assert.Equal("Rita Sousa", phone.Text("nameTextView"));
            Assert.Equal("Portugal", phone.Text("countryTextView"));
            Assert.Equal(email, phone.Text("emailTextView"));
            // The number is stored as "912345678" but shown with a "+351 " prefix.
            Assert.Equal("+351 912345678", phone.Text("phonenumberTextView"));
        }

        [Fact]
        public void Job24_EditedProfileAndPhotoAreSentKeptAndShown()
        {
            var email = NewEmail();
            var (phone, _) = SignedIn(email);
            OpenProfile(phone);
            phone.Run("tap actionEdit");
            phone.Run("type nameEditText Rita Maria Sousa");
            phone.Run("type nifEditText 987654321");
            phone.Run("tap countryEditText");
            // Picking item 44 of the country list is what gives "Spain", checked on screen and on
            // the server.
            phone.Run("pick rcvListView 44");
            phone.Run("tap Button_Save");
            phone.Run("tap languagesEditText");
            phone.Run("pick rcvItemsList 19");
            phone.Run("tap buttonDone");
            Assert.Equal("Spain", phone.Text("countryEditText"));
            phone.Run("tap imageUser");
            phone.Run("button positive");
            // Taps the photo, confirms the dialog, then hands the app a picture, which the saved
            // profile later shows at 64x64.
            phone.Run("photo");

            var screen = phone.Run("tap saveButton");

            Assert.StartsWith("screen ProfileActivity", screen);
            Assert.Equal("Rita Maria Sousa", phone.Text("nameTextView"));
            Assert.Contains("imageUser image bitmap 64x64", screen);
            // Signs in again to read back what the server kept after the save.
            var details = Call<UserLoginResponse>(h => LoginManager.Login(new LoginRequest(LoginType.LoginTypeDefault, LoginTypeDetail.Normal, email, Password), h)).UserLoginDetails;
            Assert.Equal("Rita Maria Sousa", details.Name);
            Assert.Equal("987654321", details.NIF);
            Assert.Equal(Gender.FEMALE, details.Gender);
            Assert.Equal("Spain", details.Country);
            // The saved languages end as only "fr", no longer the "pt" and "en" set at sign-up.
            Assert.Equal(new[] { "fr" }, details.Languages);
            Assert.False(string.IsNullOrEmpty(details.Image));
        }

        [Fact]
        public void EditingWithABadPhoneNumberShowsItsErrorAndSendsNothing()
        {
            var email = NewEmail();
            var (phone, _) = SignedIn(email);
            OpenProfile(phone);
            phone.Run("tap actionEdit");
            phone.Run("type nameEditText Other Name");
            // The number "+351 12" is too short, so the save must be refused.
            phone.Run("type phoneEditText +351 12");

            var screen = phone.Run("tap saveButton");

            Assert.Contains("phoneErrorTextView", screen);
            // The failed save leaves the user on the edit screen.
            Assert.StartsWith("screen EditProfileActivity", phone.Screen());
            var details = Call<UserLoginResponse>(h => LoginManager.Login(new LoginRequest(LoginType.LoginTypeDefault, LoginTypeDetail.Normal, email, Password), h)).UserLoginDetails;
            Assert.Equal("Rita Sousa", details.Name);
            // Name and number on the server are still those from sign-up.
            Assert.Equal("912345678", details.PhoneNumber);
        }

        [Fact]
        public void Job25_LogoutForgetsTheUserAndPhotoAndReturnsHome()
        {
            var email = NewEmail();
            var (phone, _) = SignedIn(email, photo: true);
            OpenProfile(phone);

            Assert.StartsWith("screen HomeActivity", phone.Run("tap logoutButton"));
            Assert.False(UserManager.Instance.HasActiveUser);
            Assert.False(ImageUtils.UserProfilePhotoExists());
            // Signed out, the account entry opens sign-in instead of the profile.
            Assert.StartsWith("screen SignInHomeActivity", OpenProfile(phone));

            // Signed in again, from the Dashboard's menu: Home is all that is left, so back closes the app.
            phone.Run("back");
            // Signs in again through the shared layer, then reaches the profile from the
            // Dashboard's menu.
            Call<UserLoginResponse>(h => LoginManager.Login(new LoginRequest(LoginType.LoginTypeDefault, LoginTypeDetail.Normal, email, Password), h));
            phone.Run("tap RelativeFindDoctor");
            phone.Run("tap imageMenu");
            Assert.StartsWith("screen ProfileActivity", phone.Run("tap tvProfile"));
            Assert.StartsWith("screen HomeActivity", phone.Run("tap logoutButton"));
            // Logout left Home as the only screen, so back closes the app.
            Assert.StartsWith("(no activity: the app is closed)", phone.Run("back"));
        }

        [Fact]
        public void Job32_ChangePasswordAndMedicalHistoryOpenAndGoBack()
        {
            var (phone, _) = SignedIn(NewEmail());
            OpenProfile(phone);
            phone.Run("tap actionEdit");

            Assert.StartsWith("screen ChangepasswordActivity", phone.Run("tap changePasswordButton"));
            Assert.StartsWith("screen EditProfileActivity", phone.Run("tap id_btn_back"));
            Assert.StartsWith("screen ProfileActivity", phone.Run("tap closeButton"));
            // Back from the profile returns to Home, where Find a doctor opens the Dashboard.
            phone.Run("back");

            phone.Run("tap RelativeFindDoctor");
            var history = phone.Run("tap navigation_history");
            Assert.StartsWith("screen HistoryActivity", history);
            Assert.Contains("TextView titleText \"Medical history\"", history);
            // The history screen's back button returns to the Dashboard.
            Assert.StartsWith("screen DashboardActivity", phone.Run("tap backButton"));
        }

        [Fact]
        public void Job31_DashboardRegistersThePhoneForPushWithTheUsersId()
        {
            var (phone, _) = SignedIn(NewEmail());
            var id = UserManager.Instance.ActiveUser.Id;

            Assert.StartsWith("screen DashboardActivity", phone.Run("tap RelativeFindDoctor"));

            // The hub registration runs off the main thread.
            for (int i = 0; i < 50 && NotificationHub.Registrations.Count == 0; i++) System.Threading.Thread.Sleep(100);
            var registration = Assert.Single(NotificationHub.Registrations);
            // The single registration is tagged with exactly the signed-in user's id.
            Assert.Equal(new[] { id }, registration.Tags);
            Assert.False(string.IsNullOrEmpty(registration.Token));
        }
    }
}
