/*
 * Drives doctor search, profiles, booking, paying and cancelling through the phone host. It mixes
 * screen steps with direct calls to the shared layer, which set up bookings and read back
 * notifications, favourites and free slots. Small helpers find list items by their text, open a
 * profile, book a slot by its price and type a card. `Stripe.Pays` decides whether the card step
 * passes. `ReplacementServer.Pays` decides whether the server's billing accepts the purchase. A
 * booking only completes when both are true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Views;
using Android.Widget;
using Com.Stripe.Android;
using HealthBooking.BL.Enum;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Booking;
using HealthBooking.BL.Models.Login;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL.Models;
using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Models.Booking;
using HealthBooking.DAL.Models.Payments;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Server;
using HealthBooking.Tests.Server;
using HealthBooking.Utilities;
using Stubs;
using Stubs.Device;
using Xunit;
using static HealthBooking.Tests.App.Patients;

namespace HealthBooking.Tests.App
{
    /// <summary>
    /// Doctor profiles, booking, paying and cancelling (jobs 13-17, 19, 21, 22), with the phone at Lisbon's
    /// centre. Each test uses its own doctor's slots: Ana's stay free (13, 14, refused card), Miguel's clinic
    /// slots are booked by 16 and taken in the server's refusal, Sofia's by 17, 21 and 22.
    /// </summary>
    [Collection("Phone")]
    public class BookingTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the phone at
        /// Lisbon. `Dispose` ends the setting after the test.
        /// </summary>
        readonly Setting location = Setting.InLisbon();
        public void Dispose() => location.Dispose();

        /// <summary>
        /// Flattens a view and all its shown descendants, depth first, with the view itself first.
        /// The helpers below search this for a text or count buttons in it.
        /// </summary>
        static IEnumerable<View> All(View v) => new[] { v }.Concat(v.ShownChildren.SelectMany(All));

        /// <summary>The label of the first item of a list that shows this text.</summary>
        static string Item(Phone phone, string list, string text) =>
            phone.Find(list).ShownChildren.OfType<ListItem>().First(i => All(i.Item).OfType<TextView>().Any(t => t.Text == text)).Label;

        /// <summary>Home → Find a doctor → the doctor's "See profile" in the results.</summary>
        static string OpenProfile(Phone phone, string doctor)
        {
            // `Item` calls `First`, so if no result shows the doctor's name, an exception fails
            // the test rather than pressing a wrong row.
            phone.Run("tap RelativeFindDoctor");
            // "press list label btnBook" presses the named button inside that list item. The
            // returned string is the screen that opens.
            return phone.Run("press lvSearch " + Item(phone, "lvSearch", doctor) + " btnBook");
        }

        /// <summary>The profile's "Book" on its first slot costing this much.</summary>
        static string BookSlot(Phone phone, string cost) => phone.Run("press recy_data " + Item(phone, "recy_data", cost) + " btnBook");

        /// <summary>Types a test card on the payment screen and confirms it.</summary>
        static string PayByCard(Phone phone)
        {
            phone.Run("type et_card_number 4242424242424242");
            // Gives an expiry always two years ahead in two digits. For example, a current year of
            // 2025 gives 25 + 2 = 27, typed as "12/27".
            phone.Run("type et_expiry_date 12/" + (DateTime.Now.Year % 100 + 2));
            phone.Run("type et_cvc 123");
            return phone.Run("tap confirm");
        }

        /// <summary>A new patient who refuses location each time the app asks, OK on each dialog: Home → Find a doctor → the doctor's profile.</summary>
        static Phone RefusingLocation(string doctor)
        {
            Phone phone;
            // The denied permissions are set while the phone starts and the patient is created.
            // The later prompts are still refused, and one test clears `Host.Denied` to allow them
            // again.
            using (new Setting("HEALTHBOOKING_DENY_PERMISSIONS", "android.permission.ACCESS_FINE_LOCATION,android.permission.ACCESS_COARSE_LOCATION"))
                phone = SignedIn().phone;
            // Presses the positive button until no dialog line is left in the screen text. This
            // handles none, one or several dialogs in a row.
            void CloseDialogs() { while (phone.Screen().Contains("\ndialog ")) phone.Run("button positive"); }
            // Each step that can ask for location is followed by closing whatever dialogs it
            // raised, so the next tap reaches the screen under them.
            CloseDialogs();
            phone.Run("tap RelativeFindDoctor");
            CloseDialogs();
            phone.Run("press lvSearch " + Item(phone, "lvSearch", doctor) + " btnBook");
            CloseDialogs();
            return phone;
        }

        /// <summary>The user pans the booking screen's map to centre it here.</summary>
        static void Pan(Phone phone, double lat, double lon)
        {
            var map = ((MapView)phone.Find("map")).Map;
            // The camera move is posted through `Host.Post`, not called directly from the test
            // thread. Zoom 15 with the map centred on the given point is what the booking screen
            // then takes as the chosen place.
            Host.Post(() => map.MoveCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(lat, lon), 15)));
            phone.Run("screen");
        }

        /// <summary>
        /// The server's notifications stand for the user's booked appointments. The tests count
        /// them to see whether a booking was made or cancelled.
        /// </summary>
        static List<HealthBooking.BL.Models.Users.Misc.Notification> Notifications(string userId) =>
            Call<GetNotificationsResponse>(h => UserManager.GetNotifications(new GetNotificationsRequest(userId), h)).Notifications.ToList();

        /// <summary>Another booking of the doctor's earliest free clinic slot, paid, through the shared layer.</summary>
        static void BookFirstClinicSlot(string doctor, string userId)
        {
            // Takes the doctor's free slots from now on and keeps only clinic slots. It picks the
            // one with the earliest start, and `First` fails the test if there is none.
            var slot = Call<GetSlotsResponse>(h => BookingManager.GetAppointments(new GetSlotsRequest(doctor, DateTime.Now, 0), h)).Slots
                .Where(s => s.Type == SlotType.CLINIC).OrderBy(s => s.DateStart).First();
            // Billing is set to accept first; otherwise `Call` would fail the test on the
            // purchase.
            ReplacementServer.Pays = true;
            // Purchase then booking, both by the same user and slot id. This is the order the
            // app's payment screens use.
            Call<PurchaseResponse>(h => PaymentsManager.CreatePurchase(new PurchaseRequest("tok_test", slot.Cost, userId, slot.Id), h));
            Call<BookingResponse>(h => BookingManager.BookAppointment(new BookingRequest(doctor, userId, "Paula Booker", slot.Id), h));
        }

        [Fact]
        public void Job13_ProfileShowsNextSlotsExperienceAndComments()
        {
            var (phone, _) = SignedIn();
            var screen = OpenProfile(phone, "Ana Ferreira");
            Assert.StartsWith("screen DoctorProfileActivity", screen);
            Assert.Equal("Ana Ferreira", phone.Text("id_txt_name"));
            // Counts the "Book" buttons in the slot list: the profile shows 5 of Ana's slots.
            Assert.Equal(5, All(phone.Find("recy_data")).Count(v => v.Id == Host.ResourceId("Id", "btnBook")));
            Assert.Contains("TextView txtHospitalName \"Clinica do Chiado\"", screen);
            Assert.Contains("TextView txtComment \"Listened carefully and explained everything.\"", screen);
        }

        [Fact]
        public void Job14_SeeMoreListsAllOfTheDoctorsOpenSlots()
        {
            var (phone, _) = SignedIn();
            OpenProfile(phone, "Ana Ferreira");
            Assert.StartsWith("screen DoctorProfileDetailActivity", phone.Run("tap id_btn_seemore"));
            // The detail screen lists 6, one more than the profile's 5.
            Assert.Equal(6, All(phone.Find("recy_data")).Count(v => v.Id == Host.ResourceId("Id", "btnBook")));
        }

        [Fact]
        public void Job14_ProfileAndAllSlotsLoadWhenThePhoneHasNoLocationFix()
        {
            var (phone, _) = SignedIn();
            phone.Run("tap RelativeFindDoctor");
            // A `using var` lasts to the end of the method. The fix is taken away after the search
            // list opened, and stays gone for both the profile and the detail screen.
            using var noFix = new Setting("HEALTHBOOKING_LOCATION", null);
            phone.Run("press lvSearch " + Item(phone, "lvSearch", "Ana Ferreira") + " btnBook");
            Assert.Equal(5, All(phone.Find("recy_data")).Count(v => v.Id == Host.ResourceId("Id", "btnBook")));
            phone.Run("tap id_btn_seemore");
            Assert.Equal(6, All(phone.Find("recy_data")).Count(v => v.Id == Host.ResourceId("Id", "btnBook")));
        }

        [Fact]
        public void Job15_FavouriteAddedOnTheProfileAndRemovedOnTheAppointment()
        {
            var (phone, userId) = SignedIn();
            OpenProfile(phone, "Miguel Santos");
            // The tap returns the new screen, where the heart's image is now the selected one. The
            // next line checks the user state behind it.
            Assert.Contains("image @drawable/ic_like_selected", phone.Run("tap id_img_fav"));
            Assert.True(UserManager.Instance.IsDoctorFavorite("doc-miguel"));

            // Booking Miguel's 80 slot opens the appointment, whose star is filled because he is
            // now a favourite.
            Assert.Contains("ImageView imgFavourite image @drawable/star_filled", BookSlot(phone, "80"));
            Assert.Contains("image @drawable/star_empty", phone.Run("tap imgFavourite"));
            Assert.False(UserManager.Instance.IsDoctorFavorite("doc-miguel"));

            // Miguel again, and a doctor-at-home service's heart in the list: both listed on Favourites, the
            // service's button opens what answers for it; then both removed there, the list reloading between.
            phone.Run("tap imgFavourite");
            // Three backs return to Home before the doctor-at-home list is opened.
            phone.Run("back"); phone.Run("back"); phone.Run("back");
            phone.Run("tap RelativeDoctorAtHome");
            phone.Run("press lvSearch " + Item(phone, "lvSearch", "Doctor at home") + " imgFav");
            Assert.True(UserManager.Instance.IsDoctorFavorite("svc-gp-home"));
            // The Favourites tab lists exactly two items: Miguel and the service.
            Assert.Contains("ListView expandableListView (2 items)", phone.Run("tap navigation_favourite"));
            var screen = phone.Run("press expandableListView " + Item(phone, "expandableListView", "Doctor at home") + " btnProfile");
            Assert.StartsWith("screen DoctorProfileActivity", screen);
            Assert.DoesNotContain("dialog", screen);
            phone.Run("back");
            // Each removal reloads the list, so the second remaining item moves to index 0. Both
            // removals press index 0.
            phone.Run("press expandableListView 0 imgFavorite");
            phone.Run("press expandableListView 0 imgFavorite");
            // The favourites are checked on the server, not only on screen.
            Assert.Empty(Call<GetFavoritesResponse>(h => UserManager.GetFavorites(new GetFavoritesRequest(userId), h)).Favorites);
        }

        [Fact]
        public void Job15_AHeartTappedSignedOutOpensSignIn()
        {
            TestServer.EnsureStarted();
            // A phone started with no patient signed in.
            var phone = new Phone();
            phone.Start();
            phone.Run("tap RelativeFindDoctor");
            Assert.StartsWith("screen SignInHomeActivity", phone.Run("press lvSearch " + Item(phone, "lvSearch", "Ana Ferreira") + " imgFav"));
            // After back, the same doctor is found again and its profile opened, where the
            // profile's heart must also ask for sign-in.
            phone.Run("back");
            phone.Run("press lvSearch " + Item(phone, "lvSearch", "Ana Ferreira") + " btnBook");
            Assert.StartsWith("screen SignInHomeActivity", phone.Run("tap id_img_fav"));
        }

        [Fact]
        public void Job16_BookAndPayAClinicAppointmentWithItsRouteOnTheMap()
        {
            var (phone, userId) = SignedIn();
            Stripe.Pays = true;
            OpenProfile(phone, "Miguel Santos");
            var screen = BookSlot(phone, "80");
            Assert.StartsWith("screen AppointmentActivity", screen);
            // The route's first point is the phone's Lisbon position from the class's setting. The
            // last point is a place elsewhere in Lisbon.
            Assert.Matches(@"Polyline - \d+ points from \(38\.7223, -9\.1393\) to \(38\.\d+, -9\.\d+\)", screen);

            phone.Run("tap btnOk");
            // With only `Stripe.Pays` set, the card step passes and leads to the confirmation
            // screen.
            Assert.StartsWith("screen AppointmentConfirmationActivity", PayByCard(phone));
            Assert.Equal("Visa ending in 4242", phone.Text("txtPayment"));
            // The server's billing declines the purchase until the test sets it paid too.
            Assert.StartsWith("screen PaymentActivity", phone.Run("tap btn_confirm"));
            Assert.Equal("Invalid card", phone.Text("warningTxt"));
            // Now the server's billing accepts too. Tapping confirm again on the payment screen,
            // with no card typed again, goes through.
            ReplacementServer.Pays = true;
            Assert.StartsWith("screen AppointmentConfirmationActivity", phone.Run("tap confirm"));
            Assert.StartsWith("screen AppointmentCompleteActivity", phone.Run("tap btn_confirm"));
            Assert.StartsWith("screen DashboardActivity", phone.Run("tap btnContinue"));
            // Exactly one appointment was booked, and it is Miguel's.
            Assert.Equal("doc-miguel", Assert.Single(Notifications(userId)).DoctorId);
        }

        [Fact]
        public void Job16_LocationAllowedOnlyOnTheAppointmentStillDrawsItsRoute()
        {
            var phone = RefusingLocation("Miguel Santos");
            Host.Denied.Clear(); // this time the user allows it
            // With location now allowed, the route still starts at the Lisbon position.
            Assert.Matches(@"Polyline - \d+ points from \(38\.7223, -9\.1393\)", BookSlot(phone, "80"));
        }

        [Fact]
        public void RefusedCardShowsTheStripeErrorAndBooksNothing()
        {
            var (phone, userId) = SignedIn();
            OpenProfile(phone, "Ana Ferreira");
            BookSlot(phone, "45");
            phone.Run("tap btnOk");
            // `Stripe.Pays` is not set here, so the card step fails and its message shows on the
            // payment screen.
            Assert.Contains("+ TextView warningTxt \"Your card was declined.\"", PayByCard(phone));
            Assert.Equal("PaymentActivity", phone.Top.GetType().Name);
            // No notification means no booking reached the server.
            Assert.Empty(Notifications(userId));
        }

        [Fact]
        public void SlotTakenMeanwhileIsRefusedByTheServerOnThePaymentScreen()
        {
            var (phone, userId) = SignedIn();
            // Both card and billing accept, so only the taken slot can cause the refusal.
            Stripe.Pays = ReplacementServer.Pays = true;
            OpenProfile(phone, "Miguel Santos");
            BookSlot(phone, "80");
            // Another patient, on another phone, books and pays the same slot meanwhile.
            var other = System.Threading.Tasks.Task.Run(() => new LoginBroker().PerformUserRegistration(new UserRegistrationRequest("other-" + Guid.NewGuid().ToString("N") + "@example.com", "x"))).Result;
            // Books the same earliest clinic slot of Miguel that the phone chose by its price of
            // 80.
            BookFirstClinicSlot("doc-miguel", other.UserLoginDetails.Id);
            phone.Run("tap btnOk");
            PayByCard(phone);
            var screen = phone.Run("tap btn_confirm");
            Assert.StartsWith("screen PaymentActivity", screen);
            // The server's refusal of the taken slot shows the same "Invalid card" warning as a
            // billing decline.
            Assert.Equal("Invalid card", phone.Text("warningTxt"));
            Assert.Empty(Notifications(userId));
        }

        [Fact]
        public void Job17_BookAndPayAHomeVisitAtTheTypedAddress()
        {
            var (phone, userId) = SignedIn();
            Stripe.Pays = ReplacementServer.Pays = true;
            OpenProfile(phone, "Sofia Almeida");
            // An 85 slot of Sofia's is a home visit, so the home appointment screen opens instead
            // of the clinic one.
            Assert.StartsWith("screen HomeAppointmentActivity", BookSlot(phone, "85"));
            // The panned position, not the typed address, is what the booking stores as
            // coordinates.
            Pan(phone, 38.7108, -9.1445);
            Assert.StartsWith("screen AppointmentAddressActivity", phone.Run("tap btnConfirm"));
            phone.Run("type edtAddress Rua Augusta 1, Lisboa");
            Assert.StartsWith("screen PaymentActivity", phone.Run("tap btnConfirm"));
            PayByCard(phone);
            // The confirmation screen shows the typed address.
            Assert.Equal("Rua Augusta 1, Lisboa", phone.Text("txtLocationAddress"));
            phone.Run("tap btn_confirm");
            Assert.StartsWith("screen DashboardActivity", phone.Run("tap btnContinue"));
            var booked = Assert.Single(Notifications(userId));
            Assert.Equal("Rua Augusta 1, Lisboa", booked.AppointmentLocation.Address);
            Assert.Equal((38.7108, -9.1445), (booked.AppointmentLocation.Latitude, booked.AppointmentLocation.Longitude));
        }

        [Fact]
        public void Job17_WithLocationRefusedTheHomeVisitOpensAndConfirmAsksForIt()
        {
            var phone = RefusingLocation("Ana Ferreira");
            // The home-visit screen still opens with location refused.
            Assert.StartsWith("screen HomeAppointmentActivity", BookSlot(phone, "70"));
            // Closes the dialog raised on opening.
            phone.Run("button positive");
            // Confirming needs a location, so the denial is reported then.
            Assert.Contains("dialog \"Permission denied\"", phone.Run("tap btnConfirm"));
        }

        [Fact]
        public void Job19_BookAndPayAnImmediateHomeService()
        {
            var (phone, userId) = SignedIn();
            Stripe.Pays = ReplacementServer.Pays = true;
            phone.Run("tap RelativeDoctorAtHome");
            Assert.StartsWith("screen ServiceAppointmentActivity", phone.Run("press lvSearch " + Item(phone, "lvSearch", "Doctor at home") + " btnBook"));
            // The immediate service shows a waiting range instead of a slot time.
            Assert.Equal("30 - 150min", phone.Text("txt_WaitTime"));
            Pan(phone, 38.7108, -9.1445);
            phone.Run("tap btn_confirm");
            phone.Run("type edtAddress Rua Augusta 1, Lisboa");
            phone.Run("tap btnConfirm");
            PayByCard(phone);
            // With both payment flags set, one confirm goes from the confirmation screen straight
            // to completion.
            Assert.StartsWith("screen AppointmentCompleteActivity", phone.Run("tap btn_confirm"));
            phone.Run("tap btnContinue");
            var booked = Assert.Single(Notifications(userId));
            // The service's own id is stored as the doctor of the booking.
            Assert.Equal("svc-gp-home", booked.DoctorId);
            Assert.Equal((38.7108, -9.1445), (booked.AppointmentLocation.Latitude, booked.AppointmentLocation.Longitude));

            // The heart on a service's booking screen: a service carries no location.
            phone.Run("press lvSearch " + Item(phone, "lvSearch", "Doctor at home") + " btnBook");
            phone.Run("tap imgFavorite");
            // Tapping the heart leaves the user on the service screen and opens nothing else.
            Assert.Equal("ServiceAppointmentActivity", phone.Top.GetType().Name);
        }

        [Fact]
        public void Job19_ConfirmWithNoLocationFixStaysOnTheService()
        {
            var (phone, _) = SignedIn();
            phone.Run("tap RelativeDoctorAtHome");
            using (new Setting("HEALTHBOOKING_LOCATION", null))
            {
                phone.Run("press lvSearch " + Item(phone, "lvSearch", "Doctor at home") + " btnBook");
                phone.Run("tap btn_confirm");
            }
            // With no fix, confirming keeps the user on the service screen and moves on to
            // nothing.
            Assert.Equal("ServiceAppointmentActivity", phone.Top.GetType().Name);
        }

        [Fact]
        public void Job21_NotificationsListTheBookedAppointment()
        {
            var (phone, userId) = SignedIn();
            // The appointment is booked through the shared layer, not the screens. The screens
            // only read it.
            BookFirstClinicSlot("doc-sofia", userId);
            phone.Run("tap RelativeFindDoctor");
            var screen = phone.Run("tap navigation_notification");
            Assert.StartsWith("screen NotificationActivity", screen);
            Assert.Contains("TextView txtname \"Sofia Almeida\"", screen);
            // Opens the booked appointment from item index 1 of the notifications list.
            screen = phone.Run("press notificationsRecyclerView 1 btnProfile");
            Assert.StartsWith("screen AppointmentActivity", screen);
            // A booked appointment is shown without its booking button.
            Assert.DoesNotContain("btnOk", screen);
        }

        [Fact]
        public void Job22_CancellingABookedAppointmentFreesItsSlot()
        {
            var (phone, userId) = SignedIn();
            BookFirstClinicSlot("doc-sofia", userId);
            // `Single` fails the test unless exactly one appointment was booked. Its date is kept
            // to find the freed slot later.
            var booked = Notifications(userId).Single();
            phone.Run("tap RelativeFindDoctor");
            phone.Run("tap navigation_notification");
            Assert.StartsWith("screen AppointmentCancelActivity", phone.Run("press notificationsRecyclerView 1 btnCancel"));
            var screen = phone.Run("tap btnYes");
            Assert.StartsWith("screen NotificationActivity", screen);
            // After cancelling, the list shows its empty-state text.
            Assert.Contains("noResultsTxt", screen);
            Assert.Empty(Notifications(userId));
            // The cancelled appointment's start date is among the doctor's free slots again.
            Assert.Contains(Call<GetSlotsResponse>(h => BookingManager.GetAppointments(new GetSlotsRequest("doc-sofia", DateTime.Now, 0), h)).Slots,
                s => s.DateStart == booked.AppointmentDate);
        }
    }
}
