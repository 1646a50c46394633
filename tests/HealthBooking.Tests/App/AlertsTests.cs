using HealthBooking.Tests.Server;
using Stubs.Device;
using Xunit;

namespace HealthBooking.Tests.App
{
    /// <summary>Travel-safety alerts: the Warnings tile, the alert groups, one alert in full, another country.</summary>
    [Collection("Phone")]
    public class AlertsTests
    {
        [Fact]
        public void Job26_AlertsForTheDevicesCountryThenForAChosenOne()
        {
            TestServer.EnsureStarted();
            var phone = new Phone();
            using (Setting.InLisbon())
            {
                phone.Start();
                phone.Run("tap RelativeWarning");
            }

            Assert.Equal("Portugal", phone.Text("searchEditText"));
            Assert.Contains("(5 groups)", phone.Screen());
            phone.Run("pick expandableListView 1");
            Assert.Equal("HEAT WAVE IN THE SOUTH", phone.Text("txtAlertTitle"));

            phone.Run("tap btnReadMore");
            Assert.Equal("High temperatures expected in Alentejo and Algarve.", phone.Text("txtDetails"));
            Assert.Equal("#FF4CAF50", phone.Find("view_Color").Background); // "Medium" has no level number: green

            phone.Run("back");
            phone.Run("tap searchEditText");
            phone.Run("pick rcvListView 17");
            phone.Run("tap Button_Save");
            Assert.Equal("France", phone.Text("searchEditText"));
            phone.Run("pick expandableListView 3");
            Assert.Equal("RAISED SECURITY ALERT", phone.Text("txtAlertTitle"));
            phone.Run("pick expandableListView 4");
            Assert.Contains("Alert Level 2", phone.Screen());
        }
    }
}
