/*
 * Walks the app's sign-in and registration screens on a scripted phone against the local test
 * server. Each test checks both the screens reached and the active user held by the UserManager
 * singleton. OpenSignInHome takes a new phone from the launcher to the sign-in home,
 * SignInWithEmail fills in and submits the e-mail form, and ContinueWith drives a social button
 * whose account comes from an environment setting. Every phone in the process shares
 * UserManager.Instance, so a second phone in a test sees and changes the same active user. The
 * Phone collection keeps these tests from running alongside the other phone tests.
 */
using System;
using System.IO;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Users;
using HealthBooking.Tests.Server;
using Stubs.Device;
using Xunit;

namespace HealthBooking.Tests.App
{
    [Collection("Phone")]
    public class SignInTests
    {
        /// <summary>
        /// Eight random hex characters make collisions with addresses registered in earlier runs on
        /// the shared server unlikely.
        /// </summary>
        static string NewEmail() => "user-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";

        /// <summary>Launcher → Home's account entry → SignInHome.</summary>
        static Phone OpenSignInHome(string folder = null)
        {
            // When a folder is given, the phone keeps its data there, so a later phone built on
            // the same folder can pick up the saved session.
            TestServer.EnsureStarted();
            var phone = new Phone(folder);
            phone.Start();
            phone.Run("tap MenuButton");
            Assert.StartsWith("screen SignInHomeActivity", phone.Run("tap txtAccount"));
            return phone;
        }

        /// <summary>SignInHome → SignIn, types the e-mail and password and presses next; returns the screen.</summary>
        static string SignInWithEmail(Phone phone, string email, string password)
        {
            phone.Run("tap signInButton");
            phone.Run("type emailText " + email);
            phone.Run("type passwordText " + password);
            return phone.Run("tap nextButton");
        }

        /// <summary>SignInHome's button of a social sign-in, with its stand-in's account set: signs up as that account and shows its picture.</summary>
        static void ContinueWith(string button, string setting, string name)
        {
            // A fresh id in each run makes every social sign-up a new account.
            var id = button + "-" + Guid.NewGuid().ToString("N");
            // EnsureStarted returns the server's base address, which is joined to an image path
            // here so the account's picture downloads from the test server.
            var picture = TestServer.EnsureStarted() + "images/doctor.png";
            // The setting holds the id, e-mail, name and picture address, separated by commas, and
            // is restored when the using block ends.
            using (new Setting(setting, id + ",someone@example.com," + name + "," + picture))
            {
                var phone = OpenSignInHome();
                var screen = phone.Run("tap " + button);
                Assert.StartsWith("screen ProfilePhotoActivity", screen);
                Assert.Contains("takePhoto image bitmap 1x1", screen); // the account's picture, downloaded
                // The active user's Email takes the account's id, not the e-mail in the setting.
                Assert.Equal(id, UserManager.Instance.ActiveUser.Email);
                Assert.Equal(name, UserManager.Instance.ActiveUser.Name);
            }
        }

        [Fact]
        public void Job2_SignUpWithEmailThenSignInOnAnotherPhone()
        {
            var email = NewEmail();
            var phone = OpenSignInHome();
            // A new address is registered on the first submit and leads straight to the profile
            // photo step.
            Assert.StartsWith("screen ProfilePhotoActivity", SignInWithEmail(phone, email, "secret123"));
            Assert.Equal(email, UserManager.Instance.ActiveUser.Email);

            // Registering again is answered AlreadyRegistered: the screen logs in with the same data instead.
            var other = OpenSignInHome();
            var wrong = SignInWithEmail(other, email, "wrong-pass");
            // A wrong password for an existing address shows the error dialog and leaves no user
            // signed in.
            Assert.Contains("dialog \"Error\" \"3 Wrong credentials.\"", wrong);
            Assert.False(UserManager.Instance.HasActiveUser);
            // Dismisses the dialog and retypes only the password; the e-mail field keeps its
            // value.
            other.Run("button positive");
            other.Run("type passwordText secret123");
            Assert.StartsWith("screen ProfilePhotoActivity", other.Run("tap nextButton"));
            Assert.Equal(email, UserManager.Instance.ActiveUser.Email);
        }

        [Fact]
        public void SignInWithABadEmailOrNoPasswordShowsTheirErrorsAndSendsNothing()
        {
            var phone = OpenSignInHome();
            // Both field errors appear with no dialog, so validation stops the form before any
            // request is sent.
            var screen = SignInWithEmail(phone, "not-an-email", "");
            Assert.Contains("+ TextView emailErrorText", screen);
            Assert.Contains("+ TextView passwordErrorText", screen);
            Assert.DoesNotContain("dialog", screen);

            phone.Run("tap emailText");
            phone.Run("type emailText " + NewEmail());
            screen = phone.Run("tap nextButton");
            Assert.Contains("+ TextView passwordErrorText", screen);
            // After a valid address is typed, its error view is gone while the password error
            // stays.
            Assert.DoesNotContain("emailErrorText", screen);
            Assert.DoesNotContain("dialog", phone.Screen());
            Assert.False(UserManager.Instance.HasActiveUser);
        }

        [Fact]
        public void Job3_ContinueWithFacebookSignsUpTheStandInAccount()
        {
            ContinueWith("facebookButton", "HEALTHBOOKING_FACEBOOK_ACCOUNT", "Ana Silva");
        }

        [Fact]
        public void Job4_ContinueWithGoogleSignsUpTheStandInAccountAndACancelShowsAnError()
        {
            // A null value removes the variable for the block, and the Google sign-in then ends in
            // the error dialog.
            using (new Setting("HEALTHBOOKING_GOOGLE_ACCOUNT", null))
                Assert.Contains("dialog \"Error\"", OpenSignInHome().Run("tap googleButton"));
            ContinueWith("googleButton", "HEALTHBOOKING_GOOGLE_ACCOUNT", "Rui Costa");
        }

        [Fact]
        public void Job5_ForgottenPasswordSendsTheInstructionsAndABadEmailShowsItsError()
        {
            var email = NewEmail();
            // Registers the address first, so the reset below targets an existing account.
            SignInWithEmail(OpenSignInHome(), email, "secret123");

            var phone = OpenSignInHome();
            phone.Run("tap signInButton");
            Assert.StartsWith("screen ForgotPasswordActivity", phone.Run("tap forgotPasswodButton"));
            // "nobody" fails the address check, so only the field error shows and no snackbar
            // appears.
            phone.Run("type emailText nobody");
            var screen = phone.Run("tap resetPasswordButton");
            Assert.Contains("+ TextView emailErrorText", screen);
            Assert.DoesNotContain("snackbar", screen);

            phone.Run("tap emailText");
            phone.Run("type emailText " + email);
            Assert.Contains("snackbar: We sent you an e-mail with instructions to reset your password [OK]", phone.Run("tap resetPasswordButton"));
        }

        [Fact]
        public void Job6_OnboardingPhotoFromTheCameraIsUploadedAndStored()
        {
            var phone = OpenSignInHome();
            SignInWithEmail(phone, NewEmail(), "secret123");
            Assert.Contains("dialog \"Profile photo\"", phone.Run("tap takePhoto"));
            // Confirming the dialog starts the camera intent, and the photo command then returns a
            // 64x64 picture to the screen.
            Assert.Contains("intent: android.media.action.IMAGE_CAPTURE", phone.Run("button positive"));
            Assert.Contains("takePhoto image bitmap 64x64", phone.Run("photo"));

            Assert.StartsWith("screen RegisterPersonalDetailActivity", phone.Run("tap button_next"));
            var image = UserManager.Instance.ActiveUser.Image;
            // The saved file matches the host's blank photo byte for byte, so the camera's picture
            // is what gets stored.
            Assert.Equal(Stubs.Host.BlankPhoto, File.ReadAllBytes(image));
        }

        [Fact]
        public void Job7_FinishingRegistrationWithTheCountryAndLanguageLists()
        {
            var phone = OpenSignInHome();
            SignInWithEmail(phone, NewEmail(), "secret123");
            phone.Run("tap button_next");
            phone.Run("type nameTextText Maria Sousa");
            phone.Run("tap birthday");
            phone.Run("date 1990 5 17");
            phone.Run("tap radio_female");
            Assert.StartsWith("screen RegisterOtherDetailActivity", phone.Run("tap nextButton"));
            // Pressing next with the country, languages and phone empty shows all three errors
            // together.
            var errors = phone.Run("tap nextImageButton");
            Assert.Contains("textView_countryError", errors);
            Assert.Contains("textView_languagesError", errors);
            Assert.Contains("textView_PhoneError", errors);

            phone.Run("tap textView_countryEditText");
            phone.Run("type et_search Por");
            phone.Run("pick rcvListView 1");
            phone.Run("tap Button_Save");
            // Choosing a country fills the phone field with its dialling prefix.
            Assert.Equal("+351 ", phone.Text("phoneEditText"));
            phone.Run("tap textView_languagesEditText");
            // Picks two languages by list position, then filters by "Spa" and picks the first
            // match.
            phone.Run("pick rcvItemsList 43");
            phone.Run("pick rcvItemsList 16");
            phone.Run("type searchEditText Spa");
            phone.Run("pick rcvItemsList 1");
            phone.Run("tap buttonDone");
            // The text lists the languages in the order picked, each followed by a space, and the
            // user's Languages below keeps the same order as codes.
            Assert.Equal("Portuguese English Spanish ", phone.Text("textView_languagesEditText"));
            phone.Run("type phoneEditText 912345678");
            phone.Run("type nifEditText 123456789");

            Assert.StartsWith("screen DashboardActivity", phone.Run("tap nextImageButton"));
            var user = UserManager.Instance.ActiveUser;
            Assert.Equal(("Maria Sousa", "Portugal", "912345678", "123456789"), (user.Name, user.Country, user.Phonenumber, user.NIF));
            Assert.Equal(new[] { "pt", "en", "es" }, user.Languages);
            Assert.True(user.IsProfileComplete());
        }

        [Fact]
        public void Job8_HomeRefreshesASavedSession()
        {
            // A unique temp folder gives this session its own data, so no other test's saved user
            // leaks in.
            var folder = Path.Combine(Path.GetTempPath(), "healthbooking-test-" + Guid.NewGuid().ToString("N"));
            SignInWithEmail(OpenSignInHome(folder), NewEmail(), "secret123");

            var phone = new Phone(folder);
            phone.Start();
            // A new phone on the same folder resumes the saved session at the photo step, where
            // the earlier sign-up stopped.
            Assert.StartsWith("screen ProfilePhotoActivity", phone.Run("tap RelativeFindDoctor"));
        }

        [Fact]
        public void QuickLoginThatFailsRemovesTheSavedUser()
        {
            TestServer.EnsureStarted();
            var phone = new Phone();
            phone.Start();
            // Saves a local user that the server never registered; default, zero, nulls and false
            // fill the remaining constructor arguments.
            new User("ghost", "ghost@example.com", null, "Ghost", default, 0, null, null, null, false, null, null, null).Save();

            // The refresh fails with this message, and the saved user is removed.
            Assert.Contains("Your session could not be refreshed", phone.Run("tap RelativeFindDoctor"));
            Assert.False(UserManager.Instance.HasActiveUser);
        }

        [Fact]
        public void EmergencyButtonDialsTheNumberForTheDevicesLocation()
        {
            using (Setting.InLisbon())
            {
                var phone = OpenSignInHome();
                // With the device in Lisbon, the button's label names the country and number, and
                // tapping it dials that number.
                Assert.Equal("Portugal - 112", phone.Text("emergencyButton"));
                Assert.Contains("intent: android.intent.action.DIAL tel:112", phone.Run("tap emergencyButton"));
            }
        }
    }
}
