/*
 * Shows one appointment slot, received as JSON intent extras, and draws the doctor's marker, the
 * distance and a driving route on a Google map. It also runs the booking flow. Map readiness and
 * the location permission arrive separately. GetMapAsync ends in OnMapReady, while
 * GetLocationPermission either reads the last known location or asks for the permission. Both
 * paths meet in GetLocationInformationAsync, which does nothing until the map exists and adds
 * distance and route only once a location is known. Confirming opens PaymentActivity with request
 * code 111; a paid result sends a booking request, and a successful booking opens
 * AppointmentCompleteActivity, whose Ok result finishes this screen with Ok.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using Firebase.Analytics;
using Newtonsoft.Json;
using Xamarin.Essentials;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Booking;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Booking;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Sections.Appointment.Payments;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;
using DistanceUnits = Xamarin.Essentials.DistanceUnits;
using static Android.Gms.Maps.GoogleMap;
using IOnMapReadyCallback = Android.Gms.Maps.IOnMapReadyCallback;
using UserManager = HealthBooking.BL.EntityManagers.UserManager;
using StringUtils = HealthBooking.Utilities.StringUtils;

namespace HealthBooking.Droid.Sections.Appointment
{
    [Activity(Label = "AppointmentActivity"
        , Theme = "@style/HealthBooking.Base"
        , ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
        , WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class AppointmentActivity : AppCompatActivity, IOnMapReadyCallback
    {
        #region UI

        /// <summary>
        /// Shared by the favourite toggle and the booking request: shown before each request and
        /// dismissed in both its success and error callbacks.
        /// </summary>
        private LoadingDialog   loading;

        // Map
        private Xamarin.Essentials.Location currentLocation;
        /// <summary>
        /// Null until OnMapReady runs. GetLocationInformationAsync returns early while it is null,
        /// and SetRoute is only reached after that check, so it can use the map directly.
        /// </summary>
        private GoogleMap map;

        // Header
        private ImageView imgFavorite;
        /// <summary>
        /// Filled only when a user location is known; otherwise it keeps whatever the layout gives
        /// it.
        /// </summary>
        private TextView txtDistance;

        #endregion

        #region Data

        /// <summary>
        /// When false, the cancel and confirm buttons are hidden and the screen only shows the
        /// appointment; the favourite star stays active either way.
        /// </summary>
        private bool interactable = true;

        // Info
        private DoctorData profile;

        // Data
        private AppointmentData appointmentData;

        #endregion

        #region Android LifeCycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.appointment);

            // Elements
            var dateDayTextView     = FindViewById<TextView>(Resource.Id.txtDay);
            var dateMonthTextView   = FindViewById<TextView>(Resource.Id.txtDate);
            var dateHourTextView    = FindViewById<TextView>(Resource.Id.txtHour);
            var imgView             = FindViewById<ImageView>(Resource.Id.imgProfileImage);
            var nameTextView        = FindViewById<TextView>(Resource.Id.txtDocName);
            var specialityTextView  = FindViewById<TextView>(Resource.Id.txtDocSpeciality);
            var languagesTextView   = FindViewById<TextView>(Resource.Id.btnDocIdioms);
            var priceTextView       = FindViewById<TextView>(Resource.Id.txtShowContent);
            txtDistance             = FindViewById<TextView>(Resource.Id.txtDistance);
            imgFavorite             = FindViewById<ImageView>(Resource.Id.imgFavourite);
            var image1              = FindViewById<ImageView>(Resource.Id.ItemStarDoc1);
            var image2              = FindViewById<ImageView>(Resource.Id.ItemStarDoc2);
            var image3              = FindViewById<ImageView>(Resource.Id.ItemStarDoc3);
            var image4              = FindViewById<ImageView>(Resource.Id.ItemStarDoc4);
            var image5              = FindViewById<ImageView>(Resource.Id.ItemStarDoc5);
            var ratingImages        = new ImageView[] { image1, image2, image3, image4, image5 };
            var locationNameTxt     = FindViewById<TextView>(Resource.Id.txtLocationName);
            var locationAddressTxt  = FindViewById<TextView>(Resource.Id.txtLocationAddress);
            var cancelBtn           = FindViewById<Button>(Resource.Id.btnCancel);
            var confirmBtn          = FindViewById<Button>(Resource.Id.btnOk);

            // Profile and appointment arrive as JSON from the launching screen and are
            // re-serialized unchanged for PaymentActivity and for the analytics bundles.
            profile             = JsonConvert.DeserializeObject<DoctorData>(Intent.GetStringExtra("Doctor"));
            appointmentData     = JsonConvert.DeserializeObject<AppointmentData>(Intent.GetStringExtra("Appointment"));
            // A missing "Interactable" extra defaults to true, so both buttons are shown.
            interactable        = Intent.GetBooleanExtra("Interactable", true);

            // Set appointment date
            dateDayTextView.Text    = DateUtils.FormatWeekDay(appointmentData.Date);
            dateMonthTextView.Text  = DateUtils.FormatDateTimeDayMonth(appointmentData.Date);
            dateHourTextView.Text   = DateUtils.FormatDateTimeHourMinutes(appointmentData.Date);

            // Set doctor profile
            if (!string.IsNullOrEmpty(profile.ImageURL))
            {
                // ImageURL is a relative name appended to the doctor storage endpoint, and the
                // image loads asynchronously into the view. With no URL, the layout's own image
                // stays.
                var imgUrl = AppUtils.AzureStorageEndPoint_Doctor + profile.ImageURL;
                ImageService.Instance.LoadUrl(imgUrl).Into(imgView);
            }
            nameTextView.Text       = profile.Name;
            // An empty specialty shows a fixed resource string; any other value is an app code
            // that LangUtils turns into display text.
            specialityTextView.Text = string.IsNullOrEmpty(profile.Specialty) ? Resources.GetString(Resource.String.SpecialityNoDefined) : LangUtils.GetSpecialtyFromAppCode(profile.Specialty);
            languagesTextView.Text  = HealthBooking.Droid.Support.Utils.StringUtils.GetLinkedLanguage(profile.Languages, " / ");
            // Cost is printed as-is with a euro sign appended, e.g. 45 becomes "45€"; no number
            // formatting is applied.
            priceTextView.Text      = appointmentData.Cost + "€";

            // Favorite state
            SetFavoriteState(UserManager.Instance.IsDoctorFavorite(profile.ID));
            
            // Set ratings
            HandleRating(ratingImages, profile.Rating);

            // Location
            locationNameTxt.Text    = appointmentData.Location.Name;
            locationAddressTxt.Text = appointmentData.Location.Address;

            // Events
            cancelBtn.Click     += BtnCancel_Click;
            confirmBtn.Click    += BtnConfirm_Click;
            imgFavorite.Click   += ImgFavorite_Click;

            // Setup map
            SetUpMap();

            // Interactable
            cancelBtn.Visibility  = !interactable ? ViewStates.Gone : ViewStates.Visible;
            confirmBtn.Visibility = !interactable ? ViewStates.Gone : ViewStates.Visible;

            // Created after the click handlers are attached, but no click is delivered before
            // OnCreate returns, so the handlers always find it set.
            loading = new LoadingDialog();

            // Get all ready to go
            GetLocationPermission();
        }


        #endregion

        #region Permissions

        /// <summary>
        /// With fine location already granted, it goes straight to reading the location. Otherwise
        /// it asks for the permission, either directly or, when Android wants a rationale, from the
        /// OK action of a snackbar.
        /// </summary>
        private void GetLocationPermission()
        {
            if (CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
            {
                HandleKnownLocation();
            }
            else
            {
                if (ShouldShowRequestPermissionRationale(Manifest.Permission.AccessFineLocation))
                {
                    // The favourite icon only gives Snackbar a view to attach to; LengthIndefinite
                    // keeps the message up until OK is tapped.
                    Snackbar.Make(imgFavorite, Resources.GetString(Resource.String.LocationDisclaimerBooking), Snackbar.LengthIndefinite)
                        .SetAction("OK", v => RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION)).Show();
                }
                else
                {
                    RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION);
                }
            }
        }

        /// <summary>
        /// Handles the answer to the request made by GetLocationPermission. Only the first grant
        /// result is checked, so the outcome follows the first entry of
        /// LocationUtils.PermissionsLocation.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            switch (requestCode)
            {
                case AppCodes.REQUEST_LOCATION:
                    if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        Snackbar.Make(imgFavorite, Resources.GetString(Resource.String.CanAccessNotification), Snackbar.LengthLong).Show();

                        // The map is already set if OnMapReady ran, so this path draws marker,
                        // distance and route once a location is found.
                        HandleKnownLocation();
                    }
                    else
                    {
                        // On denial only this dialog appears, and because OnMapReady draws only
                        // with the permission, no marker, distance or route is drawn on this path.
                        ErrorDialog.Show(this, Resources.GetString(Resource.String.ErrorDefaultTitle), Resources.GetString(Resource.String.LocationDisclaimerBooking));
                    }
                    break;
            }
        }

        #endregion

        #region Location

        /// <summary>
        /// Uses the cached last known fix rather than requesting a new one, so the result can be
        /// null, and then nothing more happens. Any exception is caught and ignored, so a location
        /// failure leaves the map without distance or route instead of ending the activity.
        /// </summary>
        async Task HandleKnownLocation()
        {
            try
            {
                currentLocation = await Geolocation.GetLastKnownLocationAsync();

                // If the map is not ready yet, this call returns at once and OnMapReady draws
                // later using the location stored above.
                if (currentLocation != null)
                    GetLocationInformationAsync();
            }
            catch (FeatureNotSupportedException) { }
            catch (FeatureNotEnabledException) { }
            catch (PermissionException) { }
            catch (Exception) { }
        }

        #endregion

        #region Map

        /// <summary>
        /// Called from both HandleKnownLocation and OnMapReady, possibly twice in one launch. The
        /// doctor's marker is drawn whenever the map exists; distance and route also need
        /// currentLocation.
        /// </summary>
        async Task GetLocationInformationAsync()
        {
            if (map == null)
                return;

            // Clearing first makes a second call redraw marker and route instead of stacking
            // duplicates on top of the first drawing.
            map.Clear();

            // Doctor
            var imgUrl                      = !string.IsNullOrEmpty(profile.ImageURL) ? AppUtils.AzureStorageEndPoint_Doctor + profile.ImageURL : string.Empty;
            var inflater                    = (LayoutInflater)GetSystemService(Context.LayoutInflaterService);
            // The marker layout is inflated without a parent only so it can be rendered into a
            // bitmap for the marker icon.
            var markerView                  = inflater.Inflate(Resource.Layout.marker_image, null);
            var bitmap                      = ImageUtils.GetMarkerBitmapFromView(markerView, imgUrl);
            MarkerOptions markerOptiones    = new MarkerOptions()
                                                .SetPosition(new LatLng(profile.Location.Latitude, profile.Location.Longitude))
                                                .SetTitle(profile.Name);
            var marker                      = map.AddMarker(markerOptiones);
            marker.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmap));

            // User
            if (currentLocation != null)
            {
                var doctorCoordenates   = new Xamarin.Essentials.Location(profile.Location.Latitude, profile.Location.Longitude);
                // CalculateDistance returns kilometres, and multiplying by 1000 hands metres to
                // the formatter, e.g. 2.4 km becomes 2400. This is straight-line distance, not the
                // length of the route.
                txtDistance.Text        = StringUtils.GetFormattedDistance(Xamarin.Essentials.Location.CalculateDistance(currentLocation, doctorCoordenates, DistanceUnits.Kilometers) * 1000);

                // The distance text is set before the directions request, so it is already shown
                // even if the route request throws.
                await SetMapData(new LatLng(currentLocation.Latitude, currentLocation.Longitude), new LatLng(doctorCoordenates.Latitude, doctorCoordenates.Longitude));
            }
        }

        #region Routes

        /// <summary>
        /// Requests driving directions from the web service, parses the JSON into RouteModel and
        /// draws the result. A new HttpClient is created per call, and any exception from the
        /// request or the parsing is rethrown to the caller.
        /// </summary>
        async Task SetMapData(LatLng origin, LatLng destination)
        {
            var url         = GetDirectionsUrl(origin, destination);
            var httpClient  = new System.Net.Http.HttpClient();

            try
            {
                var response        = await httpClient.GetAsync(url);
                var content         = await response.Content.ReadAsStringAsync();
                var routedata       = JsonConvert.DeserializeObject<RouteModel>(content);

                // The await resumes on the UI thread it started from, so SetRoute can touch the
                // map and its polyline here.
                SetRoute(routedata);
            }
            catch (RequestError ex)
            {
                throw ex;
            }
            catch (OperationCanceledException ex)
            {
                int statusCode  = ex.CancellationToken.IsCancellationRequested ? (int)CustomRequestError.OperationCanceled : (int)CustomRequestError.OperationTimeout;
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draws the first route as a 12-pixel polyline in the Primary colour and moves the camera
        /// to fit it with 128 pixels of padding. With no routes, an empty polyline is still added
        /// and the camera centres on the user at LocationUtils.MAP_ZOOM, which is why
        /// currentLocation must be set before this runs.
        /// </summary>
        void SetRoute(RouteModel routedata)
        {
            PolylineOptions lineOptions = new PolylineOptions();
            LatLngBounds.Builder builder = new LatLngBounds.Builder();

            // Only the first route is used; any alternative routes in the response are ignored.
            if (routedata.routes.Any())
            {
                var route   = routedata.routes.First();
                var points  = DecodePolyline(route.overview_polyline.points);
                for (int j = 0; j < points.Count; j++)
                {
                    lineOptions.Add(new LatLng(points[j].Latitude, points[j].Longitude));
                    // Every decoded point goes into the bounds builder so the camera frames the
                    // whole route, not just its ends.
                    builder.Include(new LatLng(points[j].Latitude, points[j].Longitude));
                }
            }

            // Add map
            var polyline    = map.AddPolyline(lineOptions);
            polyline.Color  = ContextCompat.GetColor(this, Resource.Color.Primary);
            polyline.Width  = 12;
            // A bounds builder needs at least one included point to build, so building is only
            // attempted when a route exists.
            var bounds  = routedata.routes.Any() ? builder.Build() : null;

            if (bounds != null)
                map?.AnimateCamera(CameraUpdateFactory.NewLatLngBounds(bounds, 128));
            else
                map?.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(currentLocation.Latitude, currentLocation.Longitude), LocationUtils.MAP_ZOOM));
        }

        #endregion

        /// <summary>
        /// The map fragment comes from the layout, and GetMapAsync calls OnMapReady later. If the
        /// fragment is not found, OnMapReady never runs and map stays null, so nothing is drawn.
        /// </summary>
        void SetUpMap()
        {
            var mapFragment = (TouchableMapFragment)SupportFragmentManager.FindFragmentById(Resource.Id.map);
            if (mapFragment != null)
                mapFragment.GetMapAsync(this);
        }

        /// <summary>
        /// The map is kept either way, so a location found after a later grant is drawn; the location
        /// layer is set only when fine location is granted, because MyLocationEnabled needs that
        /// permission.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            map                                     = googleMap;
            if (CheckSelfPermission(Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
            {
                map.MyLocationEnabled               = true;
                // The blue location dot is shown but the built-in recentre button is hidden.
                map.UiSettings.MyLocationButtonEnabled = false;

                // This draw covers a location that arrived before the map. If none has arrived
                // yet, only the doctor's marker appears until HandleKnownLocation calls again.
                GetLocationInformationAsync();
            }
            else
            {
                GetLocationPermission();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Toggles rather than sets: the server flips the favourite and reports the new state. The
        /// city and country parsed from the doctor's address travel with the request, and user.Id
        /// is read directly, so ActiveUser has to be set.
        /// </summary>
        void ImgFavorite_Click(object sender, EventArgs e)
        {
            // Show loading
            loading.Show(SupportFragmentManager, "LoadingDialog");

            var user    = UserManager.Instance.ActiveUser;
            var city    = StringUtils.GetCityAndCountry(profile.Location.Address);
            var req     = new ToggleFavoriteRequest(profile.ID, user.Id, city);
            var reqH    = new RequestHandler<ToggleFavoriteResponse>(OnToggleFavoritesSuccess, OnToggleFavoritesError);
            UserManager.ToogleFavorite(req, reqH);
        }

        void OnToggleFavoritesSuccess(ToggleFavoriteResponse response)
        {
            // The icon follows the server's answer, not the state before the tap.
            SetFavoriteState(response.IsFavorite);

            // Reload user
            UserManager.Instance.ReloadActiveUser();

            // Dismiss loading
            loading?.Dismiss();
        }
        /// <summary>
        /// The star is left unchanged, and the dialog title is the error code as text.
        /// </summary>
        void OnToggleFavoritesError(RequestError error)
        {
            // Show Error
            ErrorDialog.Show(this, error.ErrorCode.ToString(), error.Message);

            // Dismiss loading
            loading?.Dismiss();
        }

        /// <summary>
        /// Leaves through the normal back path without calling SetResult, so the launching screen
        /// gets Android's default Canceled result.
        /// </summary>
        void BtnCancel_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// Request code 111 is matched by the first case in OnActivityResult. The event logged here
        /// carries an empty bundle, unlike the events logged on results.
        /// </summary>
        void BtnConfirm_Click(object sender, EventArgs e)
        {
            var intent =  new Intent(this, typeof(PaymentActivity));
            intent.PutExtra("Doctor", JsonConvert.SerializeObject(profile));
            intent.PutExtra("Appointment", JsonConvert.SerializeObject(appointmentData));
            StartActivityForResult(intent, 111);

            // Analytics
            var analyticsData       = new Bundle();
            FirebaseAnalytics fa    = FirebaseAnalytics.GetInstance(this);
            fa.LogEvent("appointment_confirm", analyticsData);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // The analytics bundle is built for every result, but events are logged only for
            // the payment and completion requests.
            base.OnActivityResult(requestCode, resultCode, data);

            // Analytics
            var analyticsData = new Bundle();
            analyticsData.PutString("appointment_request_doctor", JsonConvert.SerializeObject(profile));
            analyticsData.PutString("appointment_request_data", JsonConvert.SerializeObject(appointmentData));
            FirebaseAnalytics fa = FirebaseAnalytics.GetInstance(this);

            switch (requestCode)
            {
                // Payment screen result: only Ok goes on to booking; any other result leaves this
                // screen as it was, without logging.
                case 111:
                    if (resultCode == Result.Ok)
                    {

                        var purchaseId = data.GetStringExtra("PurchaseId");

                        // Show loading
                        loading.Show(SupportFragmentManager, "LoadingDialog");

                        var user    = UserManager.Instance.ActiveUser;
                        // The booking request carries the doctor id, the user's id and name, and
                        // the appointment id from the intent extra.
                        var req     = new BookingRequest(profile.ID, user.Id, user.Name, appointmentData.Id);
                        var reqH    = new RequestHandler<BookingResponse>(OnBookingSuccess, OnBookingError);
                        BookingManager.BookAppointment(req, reqH);

                        // Analytics
                        fa.LogEvent("appointment_payment", analyticsData);
                    }
                    break;
                // Result from AppointmentCompleteActivity: Ok closes this screen with Ok so the
                // caller returns to its own flow. The completion event below is logged for any
                // result code.
                case AppCodes.REQUEST_CONFIRMED_BOOKING:
                    if (resultCode == Result.Ok)
                    {
                        // Go back to main activity
                        var resultIntent = new Intent();
                        SetResult(Result.Ok, resultIntent);
                        Finish();
                    }

                    // Analytics
                    fa.LogEvent("appointment_completed", analyticsData);
                    break;
            }
        }

        /// <summary>
        /// Reached only after PaymentActivity returned Ok. The error dialog is shown and the user
        /// stays on this screen.
        /// </summary>
        void OnBookingError(RequestError error)
        {
            loading?.Dismiss();
            ErrorDialog.Show(this, Resources.GetString(Resource.String.ErrorAppointmentPayTitle), error.Message);
        }
        void OnBookingSuccess(BookingResponse response)
        {
            loading?.Dismiss();

            var intent = new Intent(this, typeof(AppointmentCompleteActivity));
            // Must match the case in OnActivityResult that finishes this screen.
            StartActivityForResult(intent, AppCodes.REQUEST_CONFIRMED_BOOKING);
        }

        #endregion

        #region UI Elements Manager

        /// <summary>
        /// Fills the first n stars, where n is how many of the thresholds 0 to 4 the rating
        /// exceeds. For example, 3.5 fills four stars, exactly 3.0 fills three, and 0 or less fills
        /// none. Stars not reached keep the image the layout gives them, and the array must hold
        /// five views.
        /// </summary>
        void HandleRating(ImageView[] ratingImages, float rating)
        {
            if (rating > 0) // 1 star
                ratingImages[0].SetImageResource(Resource.Drawable.appointment_star_filled);
            if (rating > 1) // 2 stars
            {
                ratingImages[0].SetImageResource(Resource.Drawable.appointment_star_filled);
                ratingImages[1].SetImageResource(Resource.Drawable.appointment_star_filled);
            }
            if (rating > 2) // 3 stars
            {
                ratingImages[0].SetImageResource(Resource.Drawable.appointment_star_filled);
                ratingImages[1].SetImageResource(Resource.Drawable.appointment_star_filled);
                ratingImages[2].SetImageResource(Resource.Drawable.appointment_star_filled);
            }
            if (rating > 3) // 4 stars
            {
                ratingImages[0].SetImageResource(Resource.Drawable.appointment_star_filled);
                ratingImages[1].SetImageResource(Resource.Drawable.appointment_star_filled);
                ratingImages[2].SetImageResource(Resource.Drawable.appointment_star_filled);
                ratingImages[3].SetImageResource(Resource.Drawable.appointment_star_filled);
            }
            if (rating > 4) // 5 stars
            {
                ratingImages[0].SetImageResource(Resource.Drawable.appointment_star_filled);
                ratingImages[1].SetImageResource(Resource.Drawable.appointment_star_filled);
                ratingImages[2].SetImageResource(Resource.Drawable.appointment_star_filled);
                ratingImages[3].SetImageResource(Resource.Drawable.appointment_star_filled);
                ratingImages[4].SetImageResource(Resource.Drawable.appointment_star_filled);
            }
        }

        void SetFavoriteState(bool isFavorite)
        {
            // The null-conditional leaves the icon untouched if imgFavorite was not found.
            imgFavorite?.SetImageResource(isFavorite ? Resource.Drawable.star_filled : Resource.Drawable.star_empty);
        }

        #endregion

        #region Api Methods

        /// <summary>
        /// Builds the JSON Directions request with origin, destination, driving mode and key as
        /// query parameters, passing the base address through AppUtils.WebAddress. Commas are
        /// replaced because ToString follows the current culture, which may write 40.4168 as
        /// 40,4168, and that comma would break the lat,lng pair.
        /// </summary>
        private string GetDirectionsUrl(LatLng origin, LatLng dest)
        {
            string str_origin       = "origin=" + origin.Latitude.ToString().Replace(",", ".") + "," + origin.Longitude.ToString().Replace(",", ".");
            string str_dest         = "destination=" + dest.Latitude.ToString().Replace(",", ".") + "," + dest.Longitude.ToString().Replace(",", ".");
            string mode             = "mode=driving";
            string key              = "key=" + AppUtils.iOSGooglePlacesApiAutoCompleteKey;
            string parameters       = str_origin + "&" + str_dest + "&" + mode + "&" + key;
            string output           = "json";
            string url              = AppUtils.WebAddress("https://maps.googleapis.com/maps/api/directions/") + output + "?" + parameters;

            return url;
        }
        /// <summary>
        /// Decodes the Directions overview polyline format. Each point is two signed deltas,
        /// latitude then longitude, in units of 1e-5 degrees, added to running totals. The string
        /// must end on a complete pair, or the index runs past its end.
        /// </summary>
        private List<LatLng> DecodePolyline(string encoded)
        {
            var poly    = new List<LatLng>();
            var index   = 0;
            var len     = encoded.Length;
            var lat     = 0;
            var lng     = 0;

            while (index < len)
            {
                int b;
                var shift   = 0;
                int result  = 0;
                do
                {
                    // Subtracting 63 gives each character's 6-bit value: the low 5 bits are data,
                    // placed low chunk first, and bit 0x20 means another chunk follows.
                    b       = encoded[index++] - 63;
                    result  |= (b & 0x1f) << shift;
                    shift   += 5;
                } while (b >= 0x20);
                // Zigzag sign: an odd result is negative. For example, result 4 gives 2, and
                // result 3 gives ~1, which is -2.
                var dlat    = ((result & 1) != 0 ? ~(result >> 1) : (result >> 1));
                lat         += dlat;

                shift   = 0;
                result  = 0;
                do
                {
                    b       = encoded[index++] - 63;
                    result  |= (b & 0x1f) << shift;
                    shift   += 5;
                } while (b >= 0x20);
                var dlng = ((result & 1) != 0 ? ~(result >> 1) : (result >> 1));
                lng      += dlng;
                // The totals are integers in 1e-5 degrees, so a total of 3850000 becomes 38.5
                // degrees.
                var p    = new LatLng((lat / 1E5), (lng / 1E5));
                poly.Add(p);
            }

            return poly;
        }

        #endregion
    }
}
