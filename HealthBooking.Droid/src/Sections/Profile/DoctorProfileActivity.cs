/*
 * Shows one doctor's profile, read from the JSON "Doctor" intent extra with an optional "Date"
 * extra, and fills three lists: bookable slots, work experience and patient comments. OnCreate
 * fills the header views and then calls GetLocationPermission, which decides whether the device's
 * last known location is read before GetData runs. GetData sends three independent requests, and
 * each callback builds its own adapter. currentLocation is shared state: when it is set before the
 * slot callback runs, each slot gets a distance in metres. The favourite heart, the drawer menu
 * and the "see more" button react to taps, and "see more" passes the same doctor and date to
 * DoctorProfileDetailActivity.
 */
namespace HealthBooking.Droid.Sections.Profile
{
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;
    using Android.Support.Design.Widget;
    using Android.Support.V4.View;
    using Android.Support.V4.Widget;
    using Android.Support.V7.App;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Widget;
    using FFImageLoading;
    using HealthBooking.BL.EntityManagers;
    using HealthBooking.BL.Models.Appointements;
    using HealthBooking.BL.Models.Booking;
    using HealthBooking.BL.Models.Doctor;
    using HealthBooking.BL.Models.Users;
    using HealthBooking.BL.Models.Users.Misc;
    using HealthBooking.BL.Models.Users.Requests;
    using HealthBooking.DAL;
    using HealthBooking.DAL.Base;
    using HealthBooking.Droid.Support.Adapters;
    using HealthBooking.Droid.Support.UI;
    using HealthBooking.Droid.Support.UI.Drawables;
    using HealthBooking.Droid.Support.Utils;
    using HealthBooking.Utilities.Models;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using Xamarin.Essentials;
    using AndroidApp = Android.Support.V7.App.AppCompatActivity;

    [Activity(
            Label = "DoctorProfileActivity",
            Theme = "@style/HealthBooking.Base",
            ScreenOrientation = ScreenOrientation.Portrait,
            WindowSoftInputMode = SoftInput.AdjustResize)]
    public class DoctorProfileActivity : AndroidApp
    {
        /// <summary>
        /// Created in OnCreate before any request is sent; GetData shows it and only the slot
        /// callbacks dismiss it.
        /// </summary>
        private LoadingDialog loading;

        /// <summary>
        /// Drawer opened and closed from the End edge by ImageButtonMenu_Click.
        /// </summary>
        private DrawerLayout drawerLayout;

        private RecyclerView recyclerViewSlots;
        /// <summary>
        /// A new adapter is built on every slot response instead of the existing one being updated.
        /// </summary>
        private DoctorProfileDetailAdapter slotsAdapter;

        private RecyclerView recyclerViewExperience;
        private ExperienceAdapter experienceAdapter;

        private RecyclerView recyclerViewComments;
        private CommentsAdapter commentsAdapter;

        /// <summary>
        /// Kept as a field so OnToggleFavoritesSuccess can update the icon after the request
        /// returns.
        /// </summary>
        private ImageView imgFavorite;

        /// <summary>
        /// Null until HandleKnownLocation gets a location; while it is null, slots carry no
        /// distance.
        /// </summary>
        private Xamarin.Essentials.Location currentLocation;

        /// <summary>
        /// Doctor parsed from the "Doctor" extra; its ID keys every request this screen sends.
        /// </summary>
        private DoctorData data;

        /// <summary>
        /// Start date for the slot request, also forwarded to the detail screen; set to UtcNow when
        /// no "Date" extra is present.
        /// </summary>
        private DateTime date;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_doctor_profile);

            var txtTop = FindViewById<TextView>(Resource.Id.id_txt_top);
            var txtname = FindViewById<TextView>(Resource.Id.id_txt_name);
            var imgdoctor = FindViewById<CircularImageView>(Resource.Id.id_img_doctor);
            var txtspecility = FindViewById<TextView>(Resource.Id.id_txt_specility);
            var txtlanguage = FindViewById<TextView>(Resource.Id.id_txt_language);
            // HandleRating fills stars from index 0 upward, so the array must list star1 first and
            // star5 last.
            var imgstar = new ImageView[5] {
                FindViewById<ImageView>(Resource.Id.id_img_star1),
                FindViewById<ImageView>(Resource.Id.id_img_star2),
                FindViewById<ImageView>(Resource.Id.id_img_star3),
                FindViewById<ImageView>(Resource.Id.id_img_star4),
                FindViewById<ImageView>(Resource.Id.id_img_star5),
            };
            imgFavorite = FindViewById<ImageView>(Resource.Id.id_img_fav);

            var btnSeeMore = FindViewById<Button>(Resource.Id.id_btn_seemore);
            var btnBack = FindViewById<ImageButton>(Resource.Id.id_btn_back);

            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.id_drawer_layout);

            recyclerViewSlots = FindViewById<RecyclerView>(Resource.Id.recy_data);
            recyclerViewExperience = FindViewById<RecyclerView>(Resource.Id.recy_experience);
            recyclerViewComments = FindViewById<RecyclerView>(Resource.Id.recy_comments);

            var imgmenu = FindViewById<ImageView>(Resource.Id.id_btn_menu);
            var imgVideo = FindViewById<ImageView>(Resource.Id.id_img_video);

            imgFavorite.Click += ImgFav_Click;
            btnBack.Click += BackButton_Click;
            imgmenu.Click += ImageButtonMenu_Click;
            btnSeeMore.Click += BtnSeeMore_Click;

            txtTop.Text = GetString(Resource.String.doctor);

            // This runs before anything below reads data, and OnCreate assumes the extra is
            // present.
            this.data = JsonConvert.DeserializeObject<DoctorData>(
                Intent.GetStringExtra("Doctor"));

            if (this.Intent.HasExtra("Date"))
            {
                // The extra holds a JSON-serialized DateTime, the same form BtnSeeMore_Click
                // writes.
                date = JsonConvert.DeserializeObject<DateTime>(Intent.GetStringExtra("Date"));
            }
            else
            {
                date = DateTime.UtcNow;
            }
            if (!string.IsNullOrEmpty(data.ImageURL))
            {
                // ImageURL is appended to the storage endpoint prefix to form the full address;
                // with an empty ImageURL nothing is loaded and the view keeps its layout image.
                string url = $"{HealthBooking.Utilities.AppUtils.AzureStorageEndPoint_Doctor}{data.ImageURL.ToString()}";
                ImageService.Instance.LoadUrl(url).Into(imgdoctor);
            }

            txtname.Text = data.Name;
            // An empty specialty falls back to the general practitioner string; any other value is
            // passed through LangUtils as an app code.
            txtspecility.Text = string.IsNullOrEmpty(data.Specialty) ? Resources.GetString(Resource.String
                .general_practitioner) : LangUtils.GetSpecialtyFromAppCode(data.Specialty);
            txtlanguage.Text = StringUtils.GetLinkedLanguage(data.Languages, " / ");

            // The video icon is hidden when the doctor's Type is Remote and shown for every other
            // type.
            imgVideo.Visibility = data.Type == BL.Enum.SlotType.Remote ? ViewStates.Gone : ViewStates.Visible;
            HandleRating(imgstar, this.data.Rating);
            // The first heart state comes from the local user cache; a tap replaces it with the
            // server's answer.
            SetFavoriteState(imgFavorite, UserManager.Instance.IsDoctorFavorite(this.data.ID));

            // Must exist before GetLocationPermission, because GetData reads loading.IsAdded.
            loading = new LoadingDialog();

            // Starts the data load; GetLocationPermission decides whether it waits for a location.
            GetLocationPermission();

            // The empty bundle logs the event with no parameters.
            var param = new Bundle();
            var analytics_firebase = Firebase.Analytics.FirebaseAnalytics.GetInstance(this);
            analytics_firebase.LogEvent("view_doctor_profile", param);
        }

        private void GetLocationPermission()
        {
            // When permission is already granted, the load waits for the last known location. If
            // that location is null or the lookup throws, data loads without distances.
            if (this.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                HandleKnownLocation();
                return;
            }

            // Without permission the data loads at once without distances; a later grant in
            // OnRequestPermissionsResult loads it a second time, this time with the location.
            GetData();

            // Android returns true here after an earlier denial, so the Snackbar stays up until OK
            // is tapped and only then asks again.
            if (this.ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
            {
                Snackbar.Make(recyclerViewSlots, Resources.GetString(Resource.String.explanation_location_permission), Snackbar.LengthIndefinite)
                    .SetAction("OK", v => RequestPermissions(LocationUtils.PermissionsLocation,
                        AppCodes.REQUEST_LOCATION)).Show();
            }
            else
            {
                RequestPermissions(LocationUtils.PermissionsLocation,
                        AppCodes.REQUEST_LOCATION);
            }
        }

        /// <summary>
        /// The request code matches the code passed to RequestPermissions above. Only the first
        /// result is checked; an interrupted request (no results) counts as denied.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == AppCodes.REQUEST_LOCATION)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    Snackbar.Make(recyclerViewSlots, Resources.GetString(Resource.String.location_perm_granted), Snackbar.LengthShort).Show();
                    HandleKnownLocation();
                }
                else
                {
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.app_name), Resources.GetString(Resource.String.explanation_location_permission));
                }
            }
        }

        /// <summary>
        /// This runs fire-and-forget from its callers. Exceptions are only written to debug output;
        /// with no location the data still loads, without distances.
        /// </summary>
        private async System.Threading.Tasks.Task HandleKnownLocation()
        {
            try
            {
                // Reads the cached position without starting a new fix; the result can be null.
                currentLocation = await Geolocation.GetLastKnownLocationAsync();
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                System.Diagnostics.Debug.WriteLine(fnsEx.StackTrace);
            }
            catch (FeatureNotEnabledException fneEx)
            {
                System.Diagnostics.Debug.WriteLine(fneEx.StackTrace);
            }
            catch (PermissionException pEx)
            {
                System.Diagnostics.Debug.WriteLine(pEx.StackTrace);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }

            // Reached on every path, including after any caught exception, so the screen always
            // loads.
            GetData();
        }

        /// <summary>
        /// Each call shows the loading dialog unless it is still up, and only the slot callbacks
        /// dismiss it. The experience and comments calls do not touch it.
        /// </summary>
        private void GetData()
        {
            if (!loading.IsAdded)
            {
                loading.Show(SupportFragmentManager, "LoadingDialog");
            }
            // The three requests do not depend on each other, and their callbacks may arrive in
            // any order.
            GetAvailableSlots();
            GetExperience();
            GetComments();
        }

        private void GetAvailableSlots()
        {
            // The third argument is 5 here, while the detail screen sends 0 in the same request.
            var request = new GetSlotsRequest(this.data.ID, this.date, 5);

            var responseHandler = new RequestHandler<DAL.Models.Booking.GetSlotsResponse>(OnGetSlotSuccess,
                OnGetSlotError);
            BookingManager.GetAppointments(request, responseHandler);
        }

        private void OnGetSlotSuccess(DAL.Models.Booking.GetSlotsResponse response)
        {
            // Each slot becomes an AppointmentData with its cost turned into text and a euro sign.
            List<AvailabilitySlot> slots = response.Slots;

            var data = new List<AppointmentData>();

            foreach (var slot in slots)
            {
                data.Add(new AppointmentData(slot.Id, slot.Location, slot.DateStart, slot.Cost.ToString(), "€", slot.Type));
            }

            // Ascending by start time; for example, slots at 14:00 and 09:00 on the same day are
            // listed with 09:00 first.
            data.Sort((x, y) => x.Date.CompareTo(y.Date));

            foreach (var item in data)
            {
                if (currentLocation != null)
                {
                    Xamarin.Essentials.Location targetLocation = new Xamarin.Essentials.Location(item.Location.Latitude, item.Location.Longitude);
                    // CalculateDistance returns kilometres, which are multiplied by 1000 to give
                    // metres; for example, 2.35 km becomes 2350.
                    item.Distance = Xamarin.Essentials.Location.CalculateDistance(currentLocation, targetLocation, DistanceUnits.Kilometers) * 1000;
                }
            }

            // Bounds run from midnight today to the same day one year later.
            DateTime[] Bounds = new DateTime[2]
            {
                DateTime.Today, DateTime.Today.AddYears(1)
            };

            // Replaces any earlier adapter, so a second load after a permission grant swaps the
            // whole list.
            slotsAdapter = new DoctorProfileDetailAdapter(this, this.data, data, Bounds);
            slotsAdapter.NotifyDataSetChanged();
            recyclerViewSlots.SetAdapter(slotsAdapter);
            recyclerViewSlots.SetLayoutManager(new LinearLayoutManager(this)
            {
                Orientation = LinearLayoutManager.Vertical,
            });

            // Closes the dialog opened by GetData even when the experience and comments requests
            // are still pending.
            loading?.Dismiss();
        }

        private void OnGetSlotError(RequestError error)
        {
            // The error code is the dialog title and the message is its body.
            ErrorDialog.Show(this, error.ErrorCode.ToString(), error.Message);
            loading?.Dismiss();
        }

        private void GetExperience()
        {
            var request = new DoctorExperienceRequest(this.data.ID);
            var responseHandler = new RequestHandler<DAL.Models.Doctor.DoctorExperienceResponse>(OnGetExperienceSuccess, OnGetExperienceError);

            DoctorProfileManager.GetExperience(request, responseHandler);
        }

        private void OnGetExperienceSuccess(DAL.Models.Doctor.DoctorExperienceResponse response)
        {
            var experience = response.Experience;
            // An empty list returns before any adapter is created, so the section stays as the
            // layout draws it.
            if (experience.Count == 0)
            {
                return;
            }
            List<ExperienceData> data = new List<ExperienceData>();
            foreach (var item in experience)
            {
                data.Add(new ExperienceData(item.DateFrom, item.DateTo, item.Location, item.Employer, item.Function));
            }

            // The localized "experience" string is handed to the adapter alongside the entries.
            experienceAdapter = new ExperienceAdapter(this, Resources.GetString(Resource.String.experience), data);
            experienceAdapter.NotifyDataSetChanged();
            recyclerViewExperience.SetAdapter(experienceAdapter);
            recyclerViewExperience.SetLayoutManager(new LinearLayoutManager(this)
            {
                Orientation = LinearLayoutManager.Vertical,
            });
        }

        private void OnGetExperienceError(RequestError error)
        {
        }

        private void GetComments()
        {
            var request = new DoctorCommentsRequest(data.ID);
            var responseHandler = new RequestHandler<DAL.Models.Doctor.DoctorCommentsResponse>(OnGetCommentsSuccess, OnGetCommentsError);
            DoctorProfileManager.GetComments(request, responseHandler);
        }

        private void OnGetCommentsSuccess(DAL.Models.Doctor.DoctorCommentsResponse response)
        {
            var comments = response.Comments;
            // As with experience, no comments means no adapter is set.
            if (comments.Count == 0)
            {
                return;
            }
            List<CommentData> data = new List<CommentData>();
            foreach (var item in comments)
            {
                data.Add(new CommentData(item.Name, item.UserId, item.Comment, item.Classification));
            }

            commentsAdapter = new CommentsAdapter(this, Resources.GetString(Resource.String.comments), data);
            commentsAdapter.NotifyDataSetChanged();
            recyclerViewComments.SetAdapter(commentsAdapter);
            recyclerViewComments.SetLayoutManager(new LinearLayoutManager(this)
            {
                Orientation = LinearLayoutManager.Vertical,
            });
        }


        private void OnGetCommentsError(RequestError error)
        {
        }

        /// <summary>
        /// Does nothing when favoriteImage is null; otherwise it shows the selected icon for a
        /// favourite and the heart animation drawable for the rest.
        /// </summary>
        private void SetFavoriteState(ImageView favoriteImage, bool isFavorite)
        {
            if (favoriteImage != null)
            {
                favoriteImage.SetImageResource(isFavorite ? Resource.Drawable.ic_like_selected : Resource.Drawable.ic_heart_animation);
            }
        }


        /// <summary>
        /// Lights stars from the first one upward, using strict greater-than checks, so the count
        /// is the rating rounded up and capped at five: 3.2 gives four stars, 3.0 gives three, and
        /// 0 or less gives none. Stars it does not set keep their layout image.
        /// </summary>
        private void HandleRating(ImageView[] ratingImages, float rating)
        {
            if (rating > 4)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.star_yellow);
                ratingImages[1].SetImageResource(Resource.Drawable.star_yellow);
                ratingImages[2].SetImageResource(Resource.Drawable.star_yellow);
                ratingImages[3].SetImageResource(Resource.Drawable.star_yellow);
                ratingImages[4].SetImageResource(Resource.Drawable.star_yellow);
            }
            else if (rating > 3)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.star_yellow);
                ratingImages[1].SetImageResource(Resource.Drawable.star_yellow);
                ratingImages[2].SetImageResource(Resource.Drawable.star_yellow);
                ratingImages[3].SetImageResource(Resource.Drawable.star_yellow);
            }
            else if (rating > 2)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.star_yellow);
                ratingImages[1].SetImageResource(Resource.Drawable.star_yellow);
                ratingImages[2].SetImageResource(Resource.Drawable.star_yellow);
            }
            else if (rating > 1)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.star_yellow);
                ratingImages[1].SetImageResource(Resource.Drawable.star_yellow);
            }
            else if (rating > 0)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.star_yellow);
            }
        }

        private void ImgFav_Click(object sender, EventArgs e)
        {
            // With no signed-in user, the tap opens sign-in and does not toggle anything.
            var user = UserManager.Instance.ActiveUser;
            if (user == null)
            {
                var intent = new Intent(this, typeof(SignIn.SignInHomeActivity));
                // The doctor's Type is passed as "DashboardType"; ClearTop removes activities
                // above an existing sign-in instance in the task.
                intent.PutExtra("DashboardType", JsonConvert.SerializeObject(data.Type));
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
                return;
            }

            // The request carries the doctor ID, the user ID, and the city and country taken from
            // the doctor's address.
            var request = new ToggleFavoriteRequest(data.ID, user.Id,
                HealthBooking.Utilities.StringUtils.GetCityAndCountry(data.Location.Address));

            var responseHandler = new RequestHandler<DAL.Models.Users.ToggleFavoriteResponse>
                (OnToggleFavoritesSuccess, OnToggleFavoritesError);

            UserManager.ToogleFavorite(request, responseHandler);
        }

        private void OnToggleFavoritesError(RequestError error)
        {
            ErrorDialog.Show(this, error.ErrorCode.ToString(), error.Message);
        }

        private void OnToggleFavoritesSuccess(DAL.Models.Users.ToggleFavoriteResponse response)
        {
            // The icon follows the server's IsFavorite value rather than flipping the current
            // state locally; the active user is then reloaded through UserManager.
            SetFavoriteState(imgFavorite, response.IsFavorite);
            UserManager.Instance.ReloadActiveUser();
        }

        private void ImageButtonMenu_Click(object sender, EventArgs e)
        {
            // The open check, opening and closing all use End.
            if (drawerLayout.IsDrawerOpen(GravityCompat.End))
            {
                drawerLayout.CloseDrawer(GravityCompat.End);
            }
            else
            {
                drawerLayout.OpenDrawer(GravityCompat.End);
            }
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            this.OnBackPressed();
        }

        private void BtnSeeMore_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(DoctorProfileDetailActivity));
            // Sends the same two extras this activity read in OnCreate, in the same JSON form, so
            // the detail screen parses them the same way.
            intent.PutExtra("Doctor", JsonConvert.SerializeObject(data));
            intent.PutExtra("Date", JsonConvert.SerializeObject(date));

            this.StartActivity(intent);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A result of Ok for this request code closes this profile as well.
            if (requestCode == AppCodes.REQUEST_APPOINTMENT_DETAIL && resultCode == Android.App.Result.Ok)
            {
                this.OnBackPressed();
            }
        }
    }
}
