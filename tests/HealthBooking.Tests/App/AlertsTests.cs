/*
 * Checks the travel-safety alerts end to end on the phone host. One test starts with the device's
 * own country, reads a group and one alert in full, then picks another country. A second test
 * checks that a signed-in user's chosen country comes back. A third shows the "No alerts" dialog
 * when the position has no country or there is no location fix. Location is set with scoped
 * `Setting` objects, so each value lasts only for its `using` block.
 */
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
            // The Lisbon location is set only while the app starts and opens the alerts. The
            // asserts after the block still see Portugal, so the country is read when the screen
            // opens, not later.
            using (Setting.InLisbon())
            {
                phone.Start();
                phone.Run("tap RelativeWarning");
            }

            Assert.Equal("Portugal", phone.Text("searchEditText"));
            Assert.Contains("(5 groups)", phone.Screen());
            // Expands group index 1 of the list. Its alert title is then checked.
            phone.Run("pick expandableListView 1");
            Assert.Equal("HEAT WAVE IN THE SOUTH", phone.Text("txtAlertTitle"));

            phone.Run("tap btnReadMore");
            Assert.Equal("High temperatures expected in Alentejo and Algarve.", phone.Text("txtDetails"));
            Assert.Equal("#FF4CAF50", phone.Find("view_Color").Background); // "Medium" has no level number: green
            Assert.Equal("Drink water and avoid the sun at midday.", phone.Text("txtAdvice"));

            phone.Run("back");
            phone.Run("tap searchEditText");
            // The country picker is `rcvListView`; picking item 17 and saving is what gives the
            // France asserted below.
            phone.Run("pick rcvListView 17");
            phone.Run("tap Button_Save");
            Assert.Equal("France", phone.Text("searchEditText"));
            phone.Run("pick expandableListView 3");
            Assert.Equal("RAISED SECURITY ALERT", phone.Text("txtAlertTitle"));
            phone.Run("pick expandableListView 4");
            // Expanding group 4 of France shows its level text as "Alert Level 2".
            Assert.Contains("Alert Level 2", phone.Screen());
        }

        [Fact]
        public void ASignedInUsersChosenCountryIsShownWhenTheAlertsOpenAgain()
        {
            using (Setting.InLisbon())
            {
                // The phone starts and the user is created while the location is Lisbon, so the
                // device's country would be Portugal.
                var (phone, _) = Patients.SignedIn();
                phone.Run("tap RelativeWarning");
                phone.Run("tap searchEditText");
                phone.Run("pick rcvListView 17");
                phone.Run("tap Button_Save");
                phone.Run("back");
                // The alerts are opened a second time, still in Lisbon, after leaving them with
                // back.
                phone.Run("tap RelativeWarning");

                // France, not Portugal: the country the user saved wins over the device's position
                // when the screen reopens.
                Assert.Equal("France", phone.Text("searchEditText"));
            }
        }

        [Fact]
        public void AlertsWithNoCountryOrNoLocationFixSaySo()
        {
            TestServer.EnsureStarted();
            var phone = new Phone();
            using (new Setting("HEALTHBOOKING_LOCATION", "30,-40")) // mid-Atlantic: no country
            {
                phone.Start();
                // `Run` returns the screen text after the tap, so the dialog can be seen in its
                // result.
                Assert.Contains("dialog \"No alerts\"", phone.Run("tap RelativeWarning"));
            }
            // The dialog is closed with its positive button and the alerts are left before the
            // second try.
            phone.Run("button positive");
            phone.Run("back");
            // A null value gives the phone no location fix at all. The same dialog is expected as
            // for a position with no country.
            using (new Setting("HEALTHBOOKING_LOCATION", null))
                Assert.Contains("dialog \"No alerts\"", phone.Run("tap RelativeWarning"));
        }
    }
}
