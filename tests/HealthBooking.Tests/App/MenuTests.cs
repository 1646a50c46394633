/*
 * Opens pages from Home's side menu with a chosen location or none. It checks the SOS number and
 * dialer intent, the support e-mail intent built from the typed fields, and the legal texts with
 * the way back.
 */
using System.Linq;
using Android.Content;
using HealthBooking.Tests.Server;
using Stubs;
using Stubs.Device;
using Xunit;

namespace HealthBooking.Tests.App
{
    /// <summary>The menu pages: emergency call, support e-mail, disclaimer and privacy.</summary>
    [Collection("Phone")]
    public class MenuTests
    {
        /// <summary>
        /// The location is set only while the app starts and the menu item is opened. The returned
        /// phone runs its later taps with the setting ended.
        /// </summary>
        static Phone OpenFromMenu(string item, string location)
        {
            TestServer.EnsureStarted();
            // A null location means the phone has no fix.
            using (new Setting("HEALTHBOOKING_LOCATION", location))
            {
                var phone = new Phone();
                phone.Start();
                phone.Run("tap MenuButton");
                phone.Run("tap " + item);
                return phone;
            }
        }

        [Fact]
        public void Job28_SosOpensTheDialerWithTheEmergencyNumberForTheLocation()
        {
            var phone = OpenFromMenu("txtSOS", "51.5074,-0.1278"); // London
            // The button shows the country found from the London position and its emergency
            // number.
            Assert.Equal("United Kingdom - 999", phone.Text("btn_send"));

            // Tapping it raises a dial intent for that number, seen in the returned screen text.
            Assert.Contains("intent: android.intent.action.DIAL tel:999", phone.Run("tap btn_send"));
        }

        [Fact]
        public void SosWithNoLocationFixSaysSoAndDialsNothing()
        {
            var phone = OpenFromMenu("txtSOS", null);
            Assert.Equal("Country not found", phone.Text("btn_send"));

            // With no country found, the tap raises no intent at all.
            Assert.DoesNotContain("intent:", phone.Run("tap btn_send"));
        }

        [Fact]
        public void Job29_ContactSendsTheTypedMessageToSupport()
        {
            var phone = OpenFromMenu("txtContact", null);
            phone.Run("type edt_subject Booking help");
            phone.Run("type edt_message I cannot find a doctor");
            phone.Run("tap btn_send");

            // `Host.Intents` keeps the intents the app raised. The last one is the e-mail from the
            // send button.
            var mail = Host.Intents.Last();
            Assert.Equal(Intent.ActionSend, mail.Action);
            // This MIME type limits the send intent to e-mail apps.
            Assert.Equal("message/rfc822", mail.Type);
            Assert.Equal(new[] { "support@healthbooking.example" }, mail.GetStringArrayExtra(Intent.ExtraEmail));
            Assert.Equal("Booking help", mail.GetStringExtra(Intent.ExtraSubject));
            Assert.Equal("I cannot find a doctor", mail.GetStringExtra(Intent.ExtraText));
        }

        [Fact]
        public void Job30_DisclaimerAndPrivacyShowTheLegalTextAndGoBack()
        {
            var phone = OpenFromMenu("txtDisclaimer", null);
            Assert.StartsWith("HealthBooking helps you find health care.", phone.Text("lbl_disclaimer"));
            // Back from the disclaimer returns to Home.
            Assert.StartsWith("screen HomeActivity", phone.Run("back"));

            // The side menu is still open, as it was left.
            Assert.StartsWith("screen PrivacyActivity", phone.Run("tap txtPolicy"));
            // The privacy page opens on the same text as the disclaimer.
            Assert.StartsWith("HealthBooking helps you find health care.", phone.Text("lbl_title_privacy"));
        }
    }
}
