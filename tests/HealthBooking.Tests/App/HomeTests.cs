/*
 * Checks that starting the app opens Home, with the banner title and text sent by the server, and
 * the logo.
 */
using HealthBooking.Tests.Server;
using Stubs.Device;
using Xunit;

namespace HealthBooking.Tests.App
{
    [Collection("Phone")]
    public class HomeTests
    {
        [Fact]
        public void Job1_LauncherOpensHomeWithTheServersBanner()
        {
            TestServer.EnsureStarted();
            var phone = new Phone();

            // `Start` launches the app and returns the text of its first screen.
            var screen = phone.Start();

            Assert.StartsWith("screen HomeActivity", screen);
            Assert.Equal("Flu vaccine", phone.Text("txtBannerTitle"));
            Assert.Equal("Book your flu shot with a doctor near you.", phone.Text("txtBannerText"));
            Assert.Contains("imgLogoHome2", screen);
        }
    }
}
