/*
 * Drives the app's search screens on a scripted phone against the local test server, with the
 * device location fixed by an environment setting that each test's instance sets when it is built
 * and puts back in Dispose. A test boots a phone, usually through AtDashboard, and sends text
 * commands such as tap, type, pick and range through Run. It then reads the returned screen dump
 * with regular-expression helpers that pull out names, marker titles and fees. Other tests book
 * slots on the same server, so counts are checked as ranges or against each other rather than as
 * fixed totals.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Login;
using HealthBooking.DAL;
using HealthBooking.BL.Models.Profile;
using HealthBooking.DAL.Models;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.Tests.Server;
using HealthBooking.Utilities;
using Stubs.Device;
using Xunit;

namespace HealthBooking.Tests.App
{
    /// <summary>Searching doctors, services and places (jobs 9 to 12, 18, 20, 27), with the phone in Lisboa.</summary>
    [Collection("Phone")]
    public class SearchTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the location variable is set before that
        /// test's phone starts and restored by Dispose when the test ends.
        /// </summary>
        readonly Setting location = Setting.InLisbon();
        public void Dispose() => location.Dispose();

        /// <summary>
        /// Starts the server if it is not running, boots a new phone and taps a dashboard tile. If
        /// the tap does not land on the dashboard activity, the test fails inside the helper.
        /// Passing an existing data folder lets the new phone reuse the kept preferences of an
        /// earlier one.
        /// </summary>
        static Phone AtDashboard(string tile = "RelativeFindDoctor", string dataFolder = null)
        {
            TestServer.EnsureStarted();
            var phone = new Phone(dataFolder);
            phone.Start();
            Assert.StartsWith("screen DashboardActivity", phone.Run("tap " + tile));
            return phone;
        }

        /// <summary>The doctors' names of the result list, in order (section rows have none).</summary>
        static string[] Names(string screen) => Regex.Matches(screen, "TextView txtname \"([^\"]+)\"").Select(m => m.Groups[1].Value).ToArray();
        /// <summary>The titles of the map's markers, before the " : address" part.</summary>
        static string[] Markers(string screen) => Regex.Matches(screen, "Marker - #\\d+ \"([^:]+) :").Select(m => m.Groups[1].Value).ToArray();
        /// <summary>
        /// Parses with the invariant culture because the dump writes coordinates with a dot; a
        /// comma-decimal current culture would otherwise misread them.
        /// </summary>
        static double Number(string text) => double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        /// <summary>
        /// Captures the fee text with its trailing euro sign, for example 45€; callers strip the
        /// sign before comparing numbers.
        /// </summary>
        static string[] Fees(string screen) => Regex.Matches(screen, "TextView txtFees \"([^\"]*)\"").Select(m => m.Groups[1].Value).ToArray();

        [Fact]
        public void Job9_DoctorsAndFreeSlotsNearTheDeviceAsAListAndOnTheMap()
        {
            // Miguel Santos has no picture on the server: its download answers 404.
            var phone = AtDashboard();
            var list = phone.Screen();

            Assert.Contains("Ana Ferreira", Names(list));
            Assert.Contains("Miguel Santos", Names(list));
            // This distance is measured from the fixed location that the class sets, so changing
            // that location changes the expected text.
            Assert.Contains("TextView txtDistance \"1.3 km\"", list);
            var screen = phone.Run("tap relativeMap");
            Assert.Contains("Marker - #0 \"", screen);
            // The camera frames the results: the centre of the markers' bounds (the server tests may book some doctors out meanwhile).
            var points = Regex.Matches(screen, "Marker - #\\d+ \"[^\"]*\" \\(([-.\\d]+), ([-.\\d]+)\\)").Select(m => (lat: Number(m.Groups[1].Value), lon: Number(m.Groups[2].Value))).ToArray();
            var camera = Regex.Match(screen, "MapView map camera \\(([-.\\d]+), ([-.\\d]+)\\)");
            // The 0.0002 tolerance lets the printed camera position differ slightly from the exact
            // midpoint of the bounds.
            Assert.Equal((points.Min(p => p.lat) + points.Max(p => p.lat)) / 2, Number(camera.Groups[1].Value), 0.0002);
            Assert.Equal((points.Min(p => p.lon) + points.Max(p => p.lon)) / 2, Number(camera.Groups[2].Value), 0.0002);
            // The map shows one marker per listed doctor, so the list and the map hold the same
            // results.
            Assert.Equal(Names(list).Length, Regex.Matches(screen, "Marker - #").Count);

            // Tapping the first marker opens that doctor's profile.
            Assert.StartsWith("screen DoctorProfileActivity", phone.Run("marker 0"));
        }

        [Fact]
        public void Job10_ASearchAroundATypedPlaceShowsTheDoctorsNearItInsteadOfThoseNearThePhone()
        {
            var phone = AtDashboard();
            phone.Run("tap relativeFilter");
            // Saving a 0 to 10 proximity range makes the phone-centred baseline leave out the
            // doctor that is expected only around the typed place.
            phone.Run("range proximitySlider 0 10");
            var nearPhone = Names(phone.Run("tap btn_save"));
            Assert.Contains("Ana Ferreira", nearPhone);
            Assert.DoesNotContain("Sofia Almeida", nearPhone);

            Assert.StartsWith("screen AutoCompleteListActivity", phone.Run("tap relativeLocation"));
            // Typing part of a name lists matching places as txtItem rows.
            Assert.Contains("TextView txtItem \"Cascais, Portugal\"", phone.Run("type et_search Cas"));
            // Picks the first suggestion.
            phone.Run("pick rcvListView 1");
            var screen = phone.Run("tap Button_Save");

            Assert.StartsWith("screen DashboardActivity", screen);
            Assert.Equal("Cascais, Portugal", phone.Text("tvNearMe"));
            Assert.Contains("Sofia Almeida", Names(screen));
            // The two lists share no doctor, so the typed place replaces the phone as the search
            // centre instead of adding to it.
            Assert.Empty(Names(screen).Intersect(nearPhone));

            // The place's clear (x): the search is around the phone again.
            phone.Run("tap imageClearNearme");
            // Clearing the place gives back the same names in the same order, with the proximity
            // range saved earlier still in force.
            Assert.Equal(nearPhone, Names(phone.Screen()));
        }

        [Fact]
        public void ThePlaceSearchNearAPointOffersThePlacesNearItAndReturnsTheChosenOne()
        {
            var phone = AtDashboard();
            // Starts the place search directly with a centre point given as a JSON extra with
            // Latitude and Longitude keys, instead of going through the dashboard's location row.
            var intent = new Android.Content.Intent(phone.Top, typeof(HealthBooking.Droid.Support.UI.AutoCompleteListActivity));
            intent.PutExtra("location", "{\"Latitude\": 38.7223, \"Longitude\": -9.1393}");
            phone.Top.StartActivityForResult(intent, 107);

            // Opened this way, suggestions appear in an address view, not in the txtItem view seen
            // when the search is opened from the dashboard.
            Assert.Contains("TextView address \"Cascais, Portugal\"", phone.Run("type et_search Cas"));
            phone.Run("pick rcvListView 1");
            // Saving returns to the dashboard beneath, which then shows the chosen place.
            Assert.StartsWith("screen DashboardActivity", phone.Run("tap Button_Save"));
            Assert.Equal("Cascais, Portugal", phone.Text("tvNearMe"));
        }

        [Fact]
        public void Job11_NarrowingByDateAndSpecialty()
        {
            var phone = AtDashboard();
            var all = Names(phone.Screen());
            // Picks a day four days ahead. The test expects some, but not all, doctors to have
            // slots on that day.
            var day = DateTime.Today.AddDays(4);

            Assert.StartsWith("screen CalenderActivity", phone.Run("tap relativeDate"));
            phone.Run($"date {day.Year} {day.Month} {day.Day}");
            var byDate = phone.Run("tap btn_apply");
            Assert.Equal(DateUtils.FormatDateTimeSimple(day), phone.Text("tvDate"));
            // The count must be between one and all but one: the date has to drop at least one
            // doctor and keep at least one, without fixing counts that other tests' bookings could
            // shift.
            Assert.InRange(Names(byDate).Length, 1, all.Length - 1);
            // Only one date view appears, so the results cover the chosen day alone.
            Assert.Single(Regex.Matches(byDate, "TextView txtDate "));

            Assert.StartsWith("screen SpecializationListActivity", phone.Run("tap relativeSpecialization"));
            // The first entry of the specialty list is expected to be Cardiology, as the next
            // assertion checks.
            phone.Run("pick rcvItemsList 1");
            var bySpecialty = phone.Run("tap buttonDone");
            Assert.Equal("Cardiology", phone.Text("tvSpecialization"));
            Assert.All(Names(bySpecialty), n => Assert.Equal("Miguel Santos", n));
            // The specialty must narrow the date's results further, again checked as a range.
            Assert.InRange(Names(bySpecialty).Length, 1, Names(byDate).Length - 1);
        }

        [Fact]
        public void Job12_AdvancedFiltersNarrowTheResultsAndAreKeptForTheNextRun()
        {
            var phone = AtDashboard();
            Assert.StartsWith("screen FilterActivity", phone.Run("tap relativeFilter"));
            // Turns the urgent switch off and limits cost to 50 to 70 before saving.
            phone.Run("check urgentSwitch off");
            phone.Run("range costSlider 50 70");
            var screen = phone.Run("tap btn_save");
            // NotEmpty comes first because Assert.All passes on an empty list.
            Assert.NotEmpty(Fees(screen));
            // Each fee, with its euro sign removed, must lie between 50 and 70 inclusive.
            Assert.All(Fees(screen), f => Assert.InRange(int.Parse(f.TrimEnd('€')), 50, 70));

            // The app again, with the same data folder: the search uses the kept range.
            var again = AtDashboard(dataFolder: phone.DataFolder);
            Assert.Equal(Fees(screen), Fees(again.Screen()));
            var filter = again.Run("tap relativeFilter");
            // The slider shows the kept 50 to 70 range inside its full 0..200 scale.
            Assert.Contains("RangeSliderControl costSlider 50€ - 70€ (of 0..200)", filter);
            Assert.Contains("SwitchCompat urgentSwitch \"Urgent\" [off]", filter);

            // Started without the dashboard's extras, the screen builds its filters from the kept values.
            again.Top.StartActivity(new Android.Content.Intent(again.Top, typeof(HealthBooking.Droid.Sections.Availability.FilterActivity)));
            // Run with "screen" only reads the dump of the activity just started, whose slider
            // must already hold the kept range.
            Assert.Contains("RangeSliderControl costSlider 50€ - 70€ (of 0..200)", again.Run("screen"));
        }

        [Fact]
        public void SigningInToBookAClinicSlotReturnsToADashboardOfClinicSlots()
        {
            // An account for this e-mail is prepared through Patients before the phone starts; the
            // sign-in below types the same address.
            var email = Patients.NewEmail();
            Patients.SignedIn(email);
            var phone = AtDashboard();
            // Opens the first doctor's slots, then books the first slot while signed out, which
            // leads to the sign-in home.
            phone.Run("press lvSearch 1 btnBook");
            Assert.StartsWith("screen SignInHomeActivity", phone.Run("press recy_data 1 btnBook")); // Ana's first slot: a clinic one, 45€
            phone.Run("tap signInButton");
            phone.Run("type emailText " + email);
            phone.Run("type passwordText Secret123");
            var screen = phone.Run("tap nextButton");

            // No filter type is kept yet: the clinic type the sign-in was given stays, so no home visit is listed.
            Assert.StartsWith("screen DashboardActivity", screen);
            Assert.NotEmpty(Fees(screen));
            // None of these fees may appear; the test takes them as the home-visit prices.
            Assert.Empty(Fees(screen).Intersect(new[] { "70€", "110€", "85€", "90€" }));
        }

        [Fact]
        public void ClearingTheFiltersBringsEveryRangeBackToItsDefaults()
        {
            var phone = AtDashboard();
            phone.Run("tap relativeFilter");
            // Records the fees with the filter saved unchanged, as the baseline that clearing must
            // restore.
            var all = Fees(phone.Run("tap btn_save"));
            phone.Run("tap relativeFilter");
            phone.Run("range costSlider 50 70");
            phone.Run("range ratingSlider 4 5");
            phone.Run("tap btn_save");

            phone.Run("tap relativeFilter");
            // tv_clean resets the sliders on screen before anything is saved.
            var cleared = phone.Run("tap tv_clean");
            Assert.Contains("costSlider 0€ - 200€ (of 0..200)", cleared);
            Assert.Contains("ratingSlider 0 - 5 (of 0..5)", cleared);
            var screen = phone.Run("tap btn_save");

            Assert.Equal(all, Fees(screen));
            // Clearing also writes the defaults to preferences. A default of -1 makes a missing
            // key fail both checks.
            Assert.Equal(200, Xamarin.Essentials.Preferences.Get("filter_max_cost", -1));
            Assert.Equal(0, Xamarin.Essentials.Preferences.Get("filter_min_rating", -1));
        }

        [Fact]
        public void Job18_DoctorAtHomeServicesWithWaitTimeAndCost()
        {
            // Opens the home-visit tile instead of the doctor search.
            var phone = AtDashboard("RelativeDoctorAtHome");
            var screen = phone.Screen();

            Assert.Equal("Doctor at home", phone.Text("textViewTitle"));
            // Service rows reuse the name view, so Names returns the service titles in order.
            Assert.Equal(new[] { "Doctor at home", "Paediatrician at home" }, Names(screen));
            // For these services the distance view holds an estimated wait range instead of a
            // distance.
            Assert.Contains("TextView txtDistance \"30 - 150 estimated\"", screen);
            Assert.Contains("TextView txtFees \"100€\"", screen);
            Assert.Contains("Button btnBook \"Book\"", screen);
        }

        [Fact]
        public void Job20_MyFavouriteDoctorsWithTheirNextSlot()
        {
            // The phone returned is already signed in; the second value is not needed.
            var (phone, _) = Patients.SignedIn();

            phone.Run("tap RelativeFindDoctor");
            Assert.Equal("Ana Ferreira", phone.Text("txtname"));
            // Stars the doctor in the first result row.
            phone.Run("press lvSearch 1 imgFav");
            var screen = phone.Run("tap navigation_favourite");

            Assert.StartsWith("screen FavouriteActivity", screen);
            Assert.Contains("ListView expandableListView (1 items)", screen);
            Assert.Equal("Ana Ferreira", phone.Text("txtTitle"));
            Assert.Equal("General Practice", phone.Text("txtSpecialty"));
            Assert.Contains("ImageView imgFavorite image @drawable/ic_star_on", screen);

            // Removing the last one empties the list and says so.
            screen = phone.Run("tap imgFavorite");
            Assert.Contains("- TextView txtTitle \"Ana Ferreira\"", screen);
            Assert.Contains("+ TextView text_no_results", screen);
        }

        [Fact]
        public void Job27_NearbyHospitalsAndPharmaciesOnTheMapAroundTheDeviceAndATypedPlace()
        {
            // Built without AtDashboard because the services tile opens the service finder, not
            // the dashboard.
            TestServer.EnsureStarted();
            var phone = new Phone();
            phone.Start();
            var screen = phone.Run("tap RelativeService");
            Assert.StartsWith("screen FindSeviceActivity", screen);
            // Each marker line holds "title : address", the coordinates and an icon, and hospitals
            // and pharmacies use different icons.
            Assert.Contains("\"Hospital de Santa Maria : Av. Prof. Egas Moniz, Lisboa, Portugal\" (38.7486, -9.1606) icon @mipmap/ic_hospital", screen);
            Assert.Contains("\"Farmacia Estacio : Praca Dom Pedro IV 62, Lisboa, Portugal\" (38.7139, -9.1399) icon @mipmap/ic_store", screen);

            // Find service's search: the place typed, its first offer chosen; returns the screen.
            string around(string place)
            {
                // The local function types a place, takes the first suggestion and saves,
                // returning the screen that results.
                phone.Run("tap etSearch");
                phone.Run("type et_search " + place);
                phone.Run("pick rcvListView 1");
                return phone.Run("tap Button_Save");
            }

            // Around Sintra there is a hospital but no pharmacy: the hospital alone is shown.
            Assert.Equal(new[] { "Hospital de Cascais" }, Markers(around("Sintra")));

            // Picks the first group of the expandable list and then an item inside it; afterwards
            // no pharmacy icon remains on the map.
            phone.Run("pick lvExp 0");
            phone.Run("pick lvExp 0 1");
            Assert.DoesNotContain("ic_store", phone.Screen());

            screen = around("Cascais");
            // After choosing a place, the camera centres on it at zoom 10 and only the hospitals
            // near it are marked.
            Assert.Contains("MapView map camera (38.6979, -9.4215) zoom 10", screen);
            Assert.Equal(new[] { "Hospital de Cascais" }, Markers(screen));

            // A third place checks only that the camera moves to it.
            Assert.Contains("MapView map camera (38.5244, -8.8882) zoom 10", around("Setubal"));
        }
    }
}
