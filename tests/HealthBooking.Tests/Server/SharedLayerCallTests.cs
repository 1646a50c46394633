/*
 * Calls the shared layer's managers directly, with no screens, against the test server. Each call
 * goes through Ok, which yields the response, or Call, which yields a (result, error) pair; both
 * hand the manager a handler h. The constructor starts the server and, when StorageManager has no
 * connection yet, opens a new temporary SQLite database for it. Dispose signs the local patient
 * and doctor out. Register creates a fresh patient, FreeSlot takes one slot of the fixed doctor,
 * Book requests it and PaidBooking purchases before booking, and most tests combine these helpers.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using HealthBooking.BL;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Appointements;
using HealthBooking.BL.Models.Booking;
using HealthBooking.BL.Models.Doctor;
using HealthBooking.BL.Models.Login;
using HealthBooking.BL.Models.Profile;
using HealthBooking.BL.Models.Users;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Models;
using HealthBooking.DAL.Models.Alerts;
using HealthBooking.DAL.Models.Booking;
using HealthBooking.DAL.Models.Doctor;
using HealthBooking.DAL.Models.Payments;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.DAL.Models.Search;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Utilities;
using SQLite;
using static HealthBooking.Tests.Server.TestServer;
using Xunit;

namespace HealthBooking.Tests.Server
{
    /// <summary>
    /// The calls of the shared layer that no screen makes, and the error branches the jobs rest on,
    /// each through its manager against the replacement server. Bookings use the seeded doctor
    /// James Carter, so the other doctors' slots stay free for the screens' tests.
    /// </summary>
    public class SharedLayerCallTests : IDisposable
    {
        /// <summary>
        /// The seeded doctor's id and sign-in details, used by every booking helper and by
        /// LoginDoctor.
        /// </summary>
        const string Doctor = "doc-james", DoctorEmail = "james.carter@example.org", DoctorPassword = "doctor-secret";

        /// <summary>
        /// Writes each photo to a new, uniquely named temp file and returns its path, which the
        /// managers store as the local image.
        /// </summary>
        class PhotoFiles : IProfilePhotoNativeHelper
        {
            public string StoreProfilePicture(byte[] photo)
            {
                var path = Path.Combine(Path.GetTempPath(), "hb-photo-" + Guid.NewGuid().ToString("N") + ".jpg");
                File.WriteAllBytes(path, photo);
                return path;
            }
        }

        public SharedLayerCallTests()
        {
            TestServer.EnsureStarted();
            // Only the first test instance opens a database; because xUnit builds a new instance
            // per test, later ones reuse the existing connection.
            if (StorageManager.Instance.DBConnection == null)
                StorageManager.Instance.Init(new SQLiteConnection(Path.Combine(Path.GetTempPath(), "hb-server-tests-" + Guid.NewGuid().ToString("N") + ".db")));
        }

        /// <summary>Signs the local patient and doctor out again, so later tests start signed out.</summary>
        public void Dispose()
        {
            UserManager.Instance.RemoveActiveUser();
            DoctorManager.Instance.RemoveActiveUser();
        }

        /// <summary>
        /// Passwords are sent as hashes made with AppUtils.PrivateKey, never in plain text.
        /// </summary>
        static string Hash(string password) => Encryption.GenerateHash(password, AppUtils.PrivateKey);

        static async Task<UserLoginDetails> Register(string email = null)
        {
            // When no e-mail is given, a random one keeps every registration new.
            var request = new UserRegistrationRequest(email ?? "patient-" + Guid.NewGuid().ToString("N") + "@example.org", Hash("secret1"));
            return (await Ok<UserLoginResponse>(h => LoginManager.UserRegistration(request, h))).UserLoginDetails;
        }

        /// <summary>
        /// Requests the doctor's slots from now on and requires exactly one back; Single throws if
        /// the server returns none or more.
        /// </summary>
        static async Task<AvailabilitySlot> FreeSlot() =>
            (await Ok<GetSlotsResponse>(h => BookingManager.GetAppointments(new GetSlotsRequest(Doctor, DateTime.Now, 1), h))).Slots.Single();

        static Task<BookingResponse> Book(UserLoginDetails user, AvailabilitySlot slot) =>
            Ok<BookingResponse>(h => BookingManager.BookAppointment(new BookingRequest(Doctor, user.Id, user.Email, slot.Id), h));

        static async Task<AvailabilitySlot> PaidBooking()
        {
            var user = await Register();
            var slot = await FreeSlot();
            // Sets the server's static Pays flag before the purchase is made.
            HealthBooking.Server.ReplacementServer.Pays = true;
            // Purchasing the slot before booking it marks the booking as paid, which the
            // booked-appointment tests check.
            await Ok<PurchaseResponse>(h => PaymentsManager.CreatePurchase(new PurchaseRequest("tok_visa", slot.Cost, user.Id, slot.Id), h));
            await Book(user, slot);
            return slot;
        }

        static Task<DoctorLoginResponse> LoginDoctor() =>
            Ok<DoctorLoginResponse>(h => LoginManager.LoginDoctor(new DoctorLoginRequest(DoctorEmail, DoctorPassword), h));

        [Fact]
        public async Task UserRegistration_KeepsTheSessionTokenAsLoginDoes()
        {
            var request = new UserRegistrationRequest("patient-" + Guid.NewGuid().ToString("N") + "@example.org", Hash("secret1"));
            var response = await Ok<UserLoginResponse>(h => LoginManager.UserRegistration(request, h));
            // Registration must leave its security token in the global network header, the same
            // place login puts it.
            Assert.Equal(response.SecurityToken, Globals.NetworkHeader.SC_SSO_TOKEN);
        }

        [Fact]
        public async Task LoginDoctor_StoresTheSignedInDoctor()
        {
            await LoginDoctor();
            Assert.Equal(DoctorEmail, DoctorManager.Instance.ActiveUser.Email);
            // Login stores the doctor locally, with the specialization code the server sends.
            Assert.Equal("DER", DoctorManager.Instance.ActiveUser.Specialization);
        }

        [Fact]
        public async Task DoctorResetPassword_AcceptsTheDoctorsEmail() =>
            await Ok<ResetPasswordResponse>(h => DoctorManager.ResetPassword(new ResetPasswordRequest(DoctorEmail), h));

        [Fact]
        public async Task DoctorUpdatePersonalInfo_KeepsTheServersAnswer()
        {
            var doctor = (await LoginDoctor()).DoctorLoginDetails;
            var birthday = new DateTime(1969, 2, 1);
            await Ok<DoctorProfileUpdateResponse>(h => DoctorManager.UpdateDoctorProfileInfo(new DoctorProfileUpdateRequest(
                doctor.Id, doctor.Email, doctor.Name, doctor.Gender, birthday, doctor.Country, doctor.Languages, doctor.PhoneNumber), h));
            // The birthday is kept as ticks both in the local doctor and on the server.
            Assert.Equal(birthday.Ticks, DoctorManager.Instance.ActiveUser.Birthday);
            // Signing in again reads the doctor back from the server, so this proves the change
            // was saved there and not only locally.
            Assert.Equal(birthday.Ticks, (await LoginDoctor()).DoctorLoginDetails.Birthday);
        }

        [Fact]
        public async Task DoctorUploadPhoto_IsStoredOnTheServer()
        {
            await LoginDoctor();
            var photo = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
            // This overload takes no handler and is awaited directly; on failure it throws
            // RequestError, as the missing-account test shows.
            await DoctorManager.UpdateProfilePhoto(photo, new PhotoFiles());
            var stored = (await LoginDoctor()).DoctorLoginDetails.Image;
            // Downloading by the stored id returns the exact bytes uploaded.
            Assert.Equal(photo, await new CommonBroker().DownloadImageWithGUID(stored));
        }

        [Fact]
        public async Task DoctorUpdateProfile_UploadsThePhotoThenThePersonalInfo()
        {
            var doctor = (await LoginDoctor()).DoctorLoginDetails;
            var photo = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 4, 5, 6 };
            var birthday = new DateTime(1968, 3, 4);
            await Ok<DoctorProfileUpdateResponse>(h => DoctorManager.UpdateDoctorProfile(photo, new PhotoFiles(), new DoctorProfileUpdateRequest(
                doctor.Id, doctor.Email, doctor.Name, doctor.Gender, birthday, doctor.Country, doctor.Languages, doctor.PhoneNumber), h));
            // The local copy written through PhotoFiles holds the new photo, and the server has
            // both the photo and the birthday.
            Assert.Equal(photo, File.ReadAllBytes(DoctorManager.Instance.ActiveUser.Image));
            var stored = (await LoginDoctor()).DoctorLoginDetails;
            Assert.Equal(birthday.Ticks, stored.Birthday);
            Assert.Equal(photo, await new CommonBroker().DownloadImageWithGUID(stored.Image));
        }

        [Fact]
        public async Task DoctorUpdateProfile_ReportsAFailedPhotoUpload()
        {
            var doctor = (await LoginDoctor()).DoctorLoginDetails;
            // An empty photo makes the upload fail, and the whole update reports the
            // general-purpose error code.
            var (_, error) = await Call<DoctorProfileUpdateResponse>(h => DoctorManager.UpdateDoctorProfile(new byte[0], new PhotoFiles(), new DoctorProfileUpdateRequest(
                doctor.Id, doctor.Email, doctor.Name, doctor.Gender, new DateTime(1967, 5, 6), doctor.Country, doctor.Languages, doctor.PhoneNumber), h));
            Assert.Equal((int)CustomRequestError.GeneralPurposeException, error.ErrorCode);
        }

        [Fact]
        public async Task UserUpdateProfile_ReportsAFailedPhotoUploadAndSendsNoProfile()
        {
            var user = await Register();
            var (_, error) = await Call<UserProfileUpdateResponse>(h => UserManager.UpdateUserProfile(new byte[0], new PhotoFiles(), new UserProfileUpdateRequest(
                user.Id, user.Email, "Rui Costa", Gender.MALE, new DateTime(1990, 5, 1).Ticks, "Portugal", new[] { "pt" }, "912345678", "123456789", 0), h));
            Assert.Equal((int)CustomRequestError.GeneralPurposeException, error.ErrorCode);
            // User.GetUser reads the server, and the unchanged name there shows that the profile
            // was not sent after the photo failed.
            Assert.NotEqual("Rui Costa", (await User.GetUser(user.Id)).user.Name);
        }

        [Fact]
        public async Task PhotoUpload_ForAnAccountTheServerLacks_IsAnErrorAndKeepsTheLocalPhoto()
        {
            var photo = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 7, 8, 9 };
            UserManager.Instance.RemoveActiveUser();
            // Makes a user whose id the server never registered the local active user.
            DatabaseEntity<User>.GetInstance(StorageManager.Instance.DBConnection).Save(new User("gone-" + Guid.NewGuid().ToString("N")));
            // The discard drops the method's return value; the outcome is reported through h.
            var (_, error) = await Call<ImageUserResponse>(h => _ = UserManager.UpdateProfilePhoto(photo, new PhotoFiles(), h));
            Assert.Equal(18, error.ErrorCode);
            // Reloading from the local database shows the failed upload left the image path empty.
            Assert.True(string.IsNullOrEmpty(UserManager.Instance.ReloadActiveUser().Image));

            DoctorManager.Instance.RemoveActiveUser();
            DatabaseEntity<Doctor>.GetInstance(StorageManager.Instance.DBConnection).Save(new Doctor("gone-" + Guid.NewGuid().ToString("N")));
            // The doctor version takes no handler and throws RequestError for the same case.
            await Assert.ThrowsAsync<RequestError>(() => DoctorManager.UpdateProfilePhoto(photo, new PhotoFiles()));
            Assert.True(string.IsNullOrEmpty(DoctorManager.Instance.ReloadActiveUser().Image));
        }

        [Fact]
        public async Task ProfileLanguages_AreReplacedForThisUserOnly()
        {
            // Captures the doctor's languages first, so the end of the test can show that the
            // patient's updates left them alone.
            var doctorLanguages = (await LoginDoctor()).DoctorLoginDetails.Languages;
            var user = await Register();
            Task update(params string[] languages) => Ok<UserProfileUpdateResponse>(h => UserManager.UpdateUserProfileInfo(new UserProfileUpdateRequest(
                user.Id, user.Email, "Rui Costa", Gender.MALE, new DateTime(1990, 5, 1).Ticks, "Portugal", languages, "912345678", "123456789", 0), h));
            await update("pt");
            Assert.Equal(new[] { "pt" }, UserManager.Instance.ActiveUser.Languages);
            await update("en", "fr");
            // The second update replaces the first list instead of adding to it.
            Assert.Equal(new[] { "en", "fr" }, UserManager.Instance.ActiveUser.Languages);
            Assert.Equal(doctorLanguages, DoctorManager.Instance.ActiveUser.Languages);
        }

        [Fact]
        public async Task AddComment_IsListedAndRecomputesTheRating()
        {
            var user = await Register();
            var added = await Ok<AddCommentResponse>(h => DoctorProfileManager.AddComment(new AddCommentRequest(Doctor, user.Id, "Rui", 2, "Explained the treatment well."), h));
            var comments = (await Ok<DoctorCommentsResponse>(h => DoctorProfileManager.GetComments(new DoctorCommentsRequest(Doctor), h))).Comments;
            Assert.Contains(comments, c => c.UserId == user.Id && c.Classification == 2);
            // The returned rating is the mean of all classifications rounded to an integer; for
            // example, classifications 5, 4 and 2 average 3.67, which rounds to 4.
            Assert.Equal((int)Math.Round(comments.Average(c => c.Classification)), added.Rating);
        }

        [Fact]
        public async Task GetRequestedAppointments_ListsAnUnpaidBooking()
        {
            var user = await Register();
            var slot = await FreeSlot();
            await Book(user, slot);
            var requested = (await Ok<GetRequestedAppointmentsResponse>(h => BookingManager.GetRequestedAppointments(new GetRequestedAppointmentsRequest(Doctor), h))).RequestedAppointments;
            // A booking without payment shows up among the requests, marked as unpaid.
            Assert.Contains(requested, s => s.Id == slot.Id && s.Appointment.UserId == user.Id && !s.Appointment.Paid);
        }

        [Fact]
        public async Task GetAllBookedAppointments_ListsAPaidBooking()
        {
            var slot = await PaidBooking();
            var booked = (await Ok<GetAllBookedAppointmentsResponse>(h => BookingManager.GetAllBookedAppointments(new GetAllBookedAppointmentsRequest(Doctor), h))).BookedAppointments;
            Assert.Contains(booked, s => s.Id == slot.Id && s.Appointment.Paid);
        }

        [Fact]
        public async Task GetBookedAppointmentsByDay_ListsOnlyThatDay()
        {
            var slot = await PaidBooking();
            Task<GetBookedAppointmentsResponse> onDay(DateTime day) =>
                Ok<GetBookedAppointmentsResponse>(h => BookingManager.GetBookedAppointmentsByDay(new GetBookedAppointmentsRequest(Doctor, day), h));
            // Asking for the slot's own day lists it, and asking for the next day does not.
            Assert.Contains((await onDay(slot.DateStart.Date)).BookedAppointments, s => s.Id == slot.Id);
            Assert.DoesNotContain((await onDay(slot.DateStart.Date.AddDays(1))).BookedAppointments, s => s.Id == slot.Id);
        }

        [Fact]
        public async Task ManageAppointment_ApprovingBooksARequestAndRefusingFreesItsSlot()
        {
            async Task<AvailabilitySlot> requestAndManage(int action)
            {
                var slot = await FreeSlot();
                await Book(await Register(), slot);
                await Ok<ManageAppointmentResponse>(h => BookingManager.ManageAppointment(new ManageAppointmentRequest(slot.Id, Doctor, action), h));
                return slot;
            }

            // Action 1 approves the request, and the slot then appears among the booked
            // appointments.
            var approved = await requestAndManage(1);
            var booked = (await Ok<GetAllBookedAppointmentsResponse>(h => BookingManager.GetAllBookedAppointments(new GetAllBookedAppointmentsRequest(Doctor), h))).BookedAppointments;
            Assert.Contains(booked, s => s.Id == approved.Id);

            var refused = await requestAndManage(0);
            var requested = (await Ok<GetRequestedAppointmentsResponse>(h => BookingManager.GetRequestedAppointments(new GetRequestedAppointmentsRequest(Doctor), h))).RequestedAppointments;
            Assert.DoesNotContain(requested, s => s.Id == refused.Id);
            // After a refusal the slot leaves the request list and becomes the doctor's next free
            // slot again.
            Assert.Equal(refused.Id, (await FreeSlot()).Id);
        }

        [Fact]
        public async Task RemoveFavorites_DropsThemOnTheServerAndLocally()
        {
            var user = await Register();
            // The toggle adds the doctor as a favorite, with a place text, on the server and for
            // the local user.
            await Ok<ToggleFavoriteResponse>(h => UserManager.ToogleFavorite(new ToggleFavoriteRequest(Doctor, user.Id, "Almada, Portugal"), h));
            Assert.Single(UserManager.Instance.ActiveUser.Favorites);
            // The target-typed new() builds the list of doctor ids to remove.
            var left = await Ok<RemoveFavoritesResponse>(h => UserManager.RemoveFavorites(new RemoveFavoritesRequest(new() { Doctor }, user.Id), h));
            Assert.Empty(left.Favorites);
            Assert.Empty(UserManager.Instance.ActiveUser.Favorites);
            Assert.Empty((await Ok<GetFavoritesResponse>(h => UserManager.GetFavorites(new GetFavoritesRequest(user.Id), h))).Favorites);
        }

        [Fact]
        public async Task GetUser_ReturnsTheRegisteredUser()
        {
            var user = await Register();
            var found = await User.GetUser(user.Id);
            Assert.Equal(user.Id, found.user.Id);
            Assert.Equal(user.Email, found.user.Email);
        }

        [Fact]
        public async Task GetPreTravelAlerts_GivesTheEntryRequirementForTheOrigin()
        {
            // The result is keyed by country code, and the PT entry's advisory must mention an ID
            // card.
            var (result, error) = await Call<TravelAdvisoryResponse>(h => AlertManager.GetPreTravelAlertsForCountry("ES", "PT", h));
            Assert.Null(error);
            Assert.Contains("ID card", result.data["PT"].advisory.message);
            var broker = new AlertBroker();
            // The broker is called twice, and the repeated call must still return the advisory.
            await broker.GetPreTravelAlerts("ES", "PT");
            Assert.Contains("ID card", (await broker.GetPreTravelAlerts("ES", "PT")).data["PT"].advisory.message);
        }

        [Fact]
        public async Task PlaceSearches_WorkUnderACommaDecimalLocale()
        {
            // Switches the process culture to pt-PT, which writes decimals with a comma, to check
            // that the coordinates in the request are still formatted correctly.
            CultureInfo.CurrentCulture = new CultureInfo("pt-PT");
            // A point on a whole parallel near Porto: 41 has no decimals, -8.6291 has a decimal comma.
            var nearby = await Ok<NearbyResponse>(h => SearchManager.NearBy(new[] { "Porto" }, 41, -8.6291, 20000, h));
            Assert.Contains(nearby.results, r => r.Name == "Porto");
            var places = await Ok<AutocompleteLocalResponse>(h => SearchManager.AutoCompleteLocal("Portugal", "pt", 41, -8.6291, h));
            // The first candidate's address must begin with the searched city.
            Assert.StartsWith("Porto", places.candidates.First().Address);
        }

        [Fact]
        public async Task CommonBroker_DownloadsStoredImagesByIdAndByAddress()
        {
            var byId = await new CommonBroker().DownloadImageWithGUID("doctor.png");
            // The first four bytes of the downloaded file must match the expected header.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, byId.Take(4));
            // Downloading by full address from the doctor image endpoint returns the same bytes as
            // downloading by id.
            Assert.Equal(byId, await new CommonBroker().DownloadExternalImage(AppUtils.AzureStorageEndPoint_Doctor + "doctor.png"));
        }
    }
}
