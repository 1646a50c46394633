/*
 * Displays one appointment slot with its doctor and a map showing either the visit address being
 * chosen or a fixed appointment location. The "Interactable" extra picks the mode. When it is
 * true, the map centre is reverse geocoded on each camera move and becomes customUserLocation, and
 * Confirm starts a result chain through OnActivityResult: address edit, then payment, then the
 * booking request, then the completion screen. When it is false, the buttons are hidden and the
 * stored appointment location is shown with a marker. The permission answer, the last known fix
 * and the map callback arrive independently, and GetLocationInformationAsync runs after both the
 * fix and OnMapReady.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Firebase.Analytics;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Appointements;
using HealthBooking.BL.Models.Booking;
using HealthBooking.DAL;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Droid.Sections.Appointment.Payments;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static Android.Views.ViewGroup;
using static HealthBooking.Utilities.AppUtils;
using Exception = System.Exception;
using FeatureNotEnabledException = Xamarin.Essentials.FeatureNotEnabledException;
using FeatureNotSupportedException = Xamarin.Essentials.FeatureNotSupportedException;
using Location = HealthBooking.BL.Models.Appointements.Location;

namespace HealthBooking.Droid.Sections.Appointment
{
    [Activity(Label = "HomeAppointmentActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class HomeAppointmentActivity : AppCompatActivity, IOnMapReadyCallback
    {
        /// <summary>
        /// False means a read-only appointment view: Cancel and Confirm are hidden, the stored
        /// appointment location is shown and geocoding is skipped. The value comes from the
        /// "Interactable" extra, which defaults to true.
        /// </summary>
        bool interactable = true;
        LoadingDialog loading;
        /// <summary>
        /// The device fix from Geolocation; it stays null when there is no last known location, and
        /// then the map and distance are not updated.
        /// </summary>
        Xamarin.Essentials.Location currentLocation;
        /// <summary>
        /// The address the booking will use. It stays null until a fix exists, so Confirm and
        /// camera moves check it first.
        /// </summary>
        Location customUserLocation;
        /// <summary>
        /// Set only in OnMapReady; it stays null until the map fragment has loaded.
        /// </summary>
        GoogleMap map;
        ImageView imgFavorite;
        TextView txtDistance, txtClinic, txtAddress;
        DoctorData profile;
        AppointmentData appointmentData;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            #region Shared

            // Set our view from the layout resource
            SetContentView(Resource.Layout.HomeAppointment);

            // Components
            TextView tDay = FindViewById<TextView>(Resource.Id.txtDay);
            TextView tDate = FindViewById<TextView>(Resource.Id.txtDate);
            TextView tHour = FindViewById<TextView>(Resource.Id.txtHour);
            ImageView imgPicture = FindViewById<ImageView>(Resource.Id.imgPicture);
            TextView txtName = FindViewById<TextView>(Resource.Id.txtName);
            TextView txtDescription = FindViewById<TextView>(Resource.Id.txtDescription);
            TextView txtLanguageAvailability = FindViewById<TextView>(Resource.Id.txtLanguageAvailability);
            TextView txtPrice = FindViewById<TextView>(Resource.Id.txtPrice);
            txtDistance = FindViewById<TextView>(Resource.Id.txtDistance);
            imgFavorite = FindViewById<ImageView>(Resource.Id.imgFavorite);
            ImageView ratingFirst = FindViewById<ImageView>(Resource.Id.ratingFirst);
            ImageView ratingSecond = FindViewById<ImageView>(Resource.Id.ratingSecond);
            ImageView ratingThird = FindViewById<ImageView>(Resource.Id.ratingThird);
            ImageView ratingFourth = FindViewById<ImageView>(Resource.Id.ratingFourth);
            ImageView ratingFifth = FindViewById<ImageView>(Resource.Id.ratingFifth);
            ImageView[] stars = new[] { ratingFirst, ratingSecond, ratingThird, ratingFourth, ratingFifth };
            ImageView imgInfo = FindViewById<ImageView>(Resource.Id.imgInfo);
            txtClinic = FindViewById<TextView>(Resource.Id.txtClinic);
            txtAddress = FindViewById<TextView>(Resource.Id.txtAddress);
            Button btnCancel = FindViewById<Button>(Resource.Id.btnCancel);
            Button btnConfirm = FindViewById<Button>(Resource.Id.btnConfirm);

            // Both extras must hold JSON for DoctorData and AppointmentData, because their members
            // are read right below.
            profile = JsonConvert.DeserializeObject<DoctorData>(Intent.GetStringExtra("Doctor"));
            appointmentData = JsonConvert.DeserializeObject<AppointmentData>(Intent.GetStringExtra("Appointment"));
            interactable = Intent.GetBooleanExtra("Interactable", true);

            tDay.Text = appointmentData.Date.FormatWeekDay();
            tDate.Text = appointmentData.Date.FormatDateTimeDayMonth();
            tHour.Text = appointmentData.Date.FormatDateTimeHourMinutes();
            if (!string.IsNullOrEmpty(profile.ImageURL))
            {
                // ImageURL is a relative name appended to the doctor storage endpoint;
                // GetLocationInformationAsync rebuilds the same URL for the map marker.
                var uri = AzureStorageEndPoint_Doctor + profile.ImageURL;
                FFImageLoading.ImageService.Instance.LoadUrl(uri).Into(imgPicture);
            }
            txtName.Text = profile.Name;
            txtDescription.Text = string.IsNullOrEmpty(profile.Specialty) ? Resources.GetString(Resource.String.doctor_no_description) : LangUtils.GetSpecialtyFromAppCode(profile.Specialty);
            txtLanguageAvailability.Text = profile.Languages.GetLinkedLanguage(" / ");
            // A Cost of 45 shows as "45€".
            txtPrice.Text = $"{appointmentData.Cost}€";
            SetFavoriteState(UserManager.Instance.IsDoctorFavorite(profile.ID));
            HandleRating(stars, profile.Rating);

            // The texts stay blank until GetAddress fills them or the read-only branch below sets
            // the stored location.
            txtClinic.Text = string.Empty;
            txtAddress.Text = string.Empty;

            btnCancel.Click += BtnCancel_Click;
            btnConfirm.Click += BtnConfirm_Click;
            imgFavorite.Click += ImgFavorite_Click;

            // The map starts loading before permission is asked, so OnMapReady may arrive before
            // or after the location fix.
            SetUpMap();

            btnCancel.Visibility = !interactable ? ViewStates.Gone : ViewStates.Visible;
            btnConfirm.Visibility = !interactable ? ViewStates.Gone : ViewStates.Visible;
            // In read-only mode the info icon is hidden along with the buttons, and the texts come
            // from the saved appointment.
            if (!interactable)
            {
                txtClinic.Text = appointmentData.Location.Name;
                txtAddress.Text = appointmentData.Location.Address;
                imgInfo.Visibility = ViewStates.Gone;
            }

            // Created once and reused for the favourite and booking requests; each success and
            // error handler dismisses it.
            loading = new LoadingDialog();

            #endregion

            #region Location

            GetLocationPermission();
            
            #endregion
        }

        #region Location

        /// <summary>
        /// There are three outcomes. If the permission is already granted, the fix is read at once.
        /// If Android wants a rationale, an indefinite Snackbar shows it and asks on OK. Otherwise
        /// the permission is requested directly, and the answer comes back through
        /// OnRequestPermissionsResult with REQUEST_LOCATION.
        /// </summary>
        private void GetLocationPermission()
        {
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
                HandleKnownLocation();
            else
            {
                if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
                {
                    // Snackbar.Make uses imgFavorite only to find a parent layout to attach to.
                    Snackbar.Make(imgFavorite, Resources.GetString(Resource.String.location_message), Snackbar.LengthIndefinite)
                            .SetAction("OK", (v) => RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION))
                            .Show();
                }
                else
                {
                    RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION);
                }
            }
        }

        /// <summary>
        /// Only the first grant result is checked, so the outcome depends on the first permission
        /// in LocationUtils.PermissionsLocation; other request codes are ignored.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == AppCodes.REQUEST_LOCATION)
            {
                // Received permission result for location permission.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    Snackbar.Make(imgFavorite, Resources.GetString(Resource.String.permission_location_camera_available), Snackbar.LengthShort).Show();
                    HandleKnownLocation();
                }
                else
                {
                    // After a denial customUserLocation stays null, so pressing Confirm calls
                    // GetLocationPermission again.
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.permission_denied), Resources.GetString(Resource.String.location_message));
                }
            }
        }

        /// <summary>
        /// Reads only the cached last known fix and never asks for a fresh one; a null fix leaves
        /// both location fields untouched. Every exception is swallowed, so a failure shows only as
        /// empty address texts and no distance.
        /// </summary>
        private async Task HandleKnownLocation()
        {
            try
            {
                currentLocation = await Geolocation.GetLastKnownLocationAsync();

                if (currentLocation != null)
                {
                    // Name and Address start empty and are filled by GetAddress; the coordinates
                    // here follow the map centre when the camera moves, and the edit screen changes
                    // only the text.
                    customUserLocation = new Location(string.Empty, string.Empty, currentLocation.Latitude, currentLocation.Longitude);
                    // This call is not awaited, so this method finishes before the address
                    // arrives.
                    GetLocationInformationAsync();
                }
            }
            catch (FeatureNotSupportedException)
            {
                // Feature not supported on device
            }
            catch (FeatureNotEnabledException)
            {
                // Feature is not enabled on device
            }
            catch (Xamarin.Essentials.PermissionException)
            {
                // Permissions not granted
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Runs after the fix and from OnMapReady. The map part acts only once both map and
        /// currentLocation are set, so whichever of the two arrives second does the drawing.
        /// GetAddress runs first, so the address texts can appear even without a map.
        /// </summary>
        private async Task GetLocationInformationAsync()
        {
            await GetAddress();

            if (map != null && currentLocation != null)
            {
                if (!interactable)
                {
                    // The picture is empty when the doctor has no image; ImageUtils draws the
                    // marker bitmap from the inflated MarkerDoctor layout.
                    var picture = !string.IsNullOrEmpty(profile.ImageURL) ? AzureStorageEndPoint_Doctor + profile.ImageURL : string.Empty;
                    var inflater = GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
                    var markerView = inflater.Inflate(Resource.Layout.MarkerDoctor, null);
                    var bmp = ImageUtils.GetMarkerBitmapFromView(markerView, picture);

                    Marker marker = map.AddMarker(new MarkerOptions()
                                .SetPosition(new LatLng(appointmentData.Location.Latitude, appointmentData.Location.Longitude))
                                .SetTitle(profile.Name));
                    marker.SetIcon(BitmapDescriptorFactory.FromBitmap(bmp));

                    var userLocation = new Xamarin.Essentials.Location(appointmentData.Location.Latitude, appointmentData.Location.Longitude);
                    // CalculateDistance gives kilometres, which are scaled to metres before
                    // GetFormattedDistance: 2.4 km becomes 2400.
                    txtDistance.Text = (Xamarin.Essentials.Location.CalculateDistance(currentLocation, userLocation, DistanceUnits.Kilometers) * 1000d).GetFormattedDistance();

                    // Read-only mode centres on the appointment location. Booking mode below
                    // centres on the user, and that camera move fires Map_CameraChange, so the
                    // chosen address starts at the user's position.
                    map?.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(appointmentData.Location.Latitude, appointmentData.Location.Longitude), LocationUtils.MAP_ZOOM));
                }
                else
                {
                    // In booking mode the distance runs from the user to the doctor's profile
                    // location, not to the address being picked.
                    var doctorLocation = new Xamarin.Essentials.Location(profile.Location.Latitude, profile.Location.Longitude);
                    txtDistance.Text = (Xamarin.Essentials.Location.CalculateDistance(currentLocation, doctorLocation, DistanceUnits.Kilometers) * 1000d).GetFormattedDistance();

                    map?.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(currentLocation.Latitude, currentLocation.Longitude), LocationUtils.MAP_ZOOM));
                }
            }
        }

        /// <summary>
        /// Geocodes the device fix rather than the map centre, and only in booking mode. Null parts
        /// become empty strings, so a null result gives a Name of " " and an Address of " , ".
        /// </summary>
        private async Task GetAddress()
        {
            if (currentLocation != null && interactable)
            {
                var addressObject = await LocationUtils.ReverseGeocodeCurrentLocation(this, new LatLng(currentLocation.Latitude, currentLocation.Longitude));
                // For example, street "Main Street" with number "5" gives "Main Street 5", and
                // postal code "1000" with locality and country gives "1000 Town, Country".
                customUserLocation.Name = $"{addressObject?.Thoroughfare} {addressObject?.SubThoroughfare}";
                customUserLocation.Address = $"{addressObject?.PostalCode} {addressObject?.Locality}, {addressObject?.CountryName}";

                txtClinic.Text = customUserLocation.Name;
                txtAddress.Text = customUserLocation.Address;
            }
        }

        /// <summary>
        /// Only a TouchableMapFragment with the id map is used; with any other fragment, or none,
        /// OnMapReady never fires and map stays null.
        /// </summary>
        private void SetUpMap()
        {
            if (SupportFragmentManager.FindFragmentById(Resource.Id.map) is TouchableMapFragment mapFragment)
                mapFragment.GetMapAsync(this);
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            map = googleMap;
            // Enabling the my-location layer without the permission would throw a
            // SecurityException, hence the check; the built-in location button is hidden either
            // way.
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
                map.MyLocationEnabled = true;
            map.UiSettings.MyLocationButtonEnabled = false;
            // Every camera move, including the animations in GetLocationInformationAsync, is
            // routed to CameraUpdateLocation.
            map.CameraChange += Map_CameraChange;
            // Covers the case where the fix arrived before the map.
            GetLocationInformationAsync();
        }

        private void Map_CameraChange(object sender, GoogleMap.CameraChangeEventArgs e)
        {
            // Target is the point at the centre of the map view.
            var target = map.CameraPosition.Target;
            CameraUpdateLocation(target);
        }

        /// <summary>
        /// The camera centre is the chosen visit address: every move re-geocodes and overwrites the
        /// name, address, latitude and longitude.
        /// </summary>
        private async void CameraUpdateLocation(LatLng location)
        {
            // Moves made before the first fix are dropped, and read-only mode never changes the
            // address.
            if (customUserLocation == null || !interactable)
                return;

            var addressObject = await LocationUtils.ReverseGeocodeCurrentLocation(this, new LatLng(location.Latitude, location.Longitude));
            customUserLocation.Name = $"{addressObject?.Thoroughfare} {addressObject?.SubThoroughfare}";
            customUserLocation.Address = $"{addressObject?.PostalCode} {addressObject?.Locality}, {addressObject?.CountryName}";
            // The coordinates are written after the await, so they change only once the geocode
            // call returns.
            customUserLocation.Latitude = location.Latitude;
            customUserLocation.Longitude = location.Longitude;

            txtClinic.Text = customUserLocation.Name;
            txtAddress.Text = customUserLocation.Address;
        }

        #endregion

        #region Actions

        /// <summary>
        /// Shows the loading dialog, then sends the doctor ID, the user ID and the city and country
        /// from the doctor's address. The heart changes only when the server replies, in
        /// OnToggleFavoritesSuccess.
        /// </summary>
        private void ImgFavorite_Click(object sender, System.EventArgs e)
        {
            loading.Show(SupportFragmentManager, "LoadingDialog");

            var activeUser = UserManager.Instance.ActiveUser;
            var request = new HealthBooking.BL.Models.Users.Requests.ToggleFavoriteRequest(profile.ID, activeUser.Id, profile.Location.Address.GetCityAndCountry());
            var handler = new RequestHandler<ToggleFavoriteResponse>(OnToggleFavoritesSuccess, OnToggleFavoritesError);
            UserManager.ToogleFavorite(request, handler);
        }

        private void OnToggleFavoritesSuccess(ToggleFavoriteResponse response)
        {
            // The heart uses the IsFavorite value from the server rather than flipping its
            // previous state.
            SetFavoriteState(response.IsFavorite);
            UserManager.Instance.ReloadActiveUser();
            loading?.Dismiss();
        }

        private void OnToggleFavoritesError(DAL.Base.RequestError error)
        {
            ErrorDialog.Show(this, error.ErrorCode.ToString(), error.Message);
            loading?.Dismiss();
        }

        /// <summary>
        /// Cancel behaves exactly like the Back key.
        /// </summary>
        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// Needs customUserLocation; with no location fix yet it asks for the location again.
        /// </summary>
        private void BtnConfirm_Click(object sender, System.EventArgs e)
        {
            if (customUserLocation == null)
            {
                GetLocationPermission();
                return;
            }

            // The edit screen gets the geocoded text, and its answer arrives as
            // REQUEST_ADDRESS_BOOKING in OnActivityResult.
            var intent = new Intent(this, typeof(AppointmentAddressActivity));
            intent.PutExtra("name", customUserLocation.Name);
            intent.PutExtra("address", customUserLocation.Address);
            StartActivityForResult(intent, AppCodes.REQUEST_ADDRESS_BOOKING);
        }

        #region Actions Handler 

        /// <summary>
        /// Flow is address edit, then payment, then booking, then completion; each code must match
        /// the matching StartActivityForResult call.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Both payloads are serialised for every result, so each analytics event carries the
            // doctor and appointment JSON.
            var bundle = new Bundle();
            bundle.PutString("appointment_request_doctor", JsonConvert.SerializeObject(profile));
            bundle.PutString("appointment_request_data", JsonConvert.SerializeObject(appointmentData));

            var firebaseAnalytics = FirebaseAnalytics.GetInstance(this);

            switch (requestCode)
            {
                // 111 must match the StartActivityForResult call that opens PaymentActivity below;
                // an Ok result from payment sends the booking request.
                case 111:
                    if (resultCode == Result.Ok)
                    {
                        var purchaseId = data.GetStringExtra("PurchaseId");

                        loading.Show(SupportFragmentManager, "LoadingDialog");
                        var activeUser = UserManager.Instance.ActiveUser;
                        // The booking sends customUserLocation as it stands now: the edited text
                        // together with the map-centre coordinates.
                        var request = new HomeBookingRequest(profile.ID, activeUser.Id, activeUser.Name, appointmentData.Id, customUserLocation);
                        var handler = new RequestHandler<HealthBooking.DAL.Models.Booking.BookingResponse>(OnBookingSuccess, OnBookingError);
                        BookingManager.BookHomeAppointment(request, handler);

                        // Logged as soon as the booking is sent, before its result is known.
                        firebaseAnalytics.LogEvent("appointment_payment", bundle);
                    }
                    break;
                case AppCodes.REQUEST_CONFIRMED_BOOKING:
                    if (resultCode == Result.Ok)
                    {
                        var result = new Intent();
                        // Ok with an empty intent tells this activity's own caller that the
                        // booking finished.
                        SetResult(Result.Ok, result);
                        Finish();
                    }

                    // Logged for any result of the completion screen, unlike the other events,
                    // which need Ok.
                    firebaseAnalytics.LogEvent("appointment_completed", bundle);
                    break;
                case AppCodes.REQUEST_ADDRESS_BOOKING:
                    if (resultCode == Result.Ok)
                    {
                        // Only the text is replaced; the coordinates stay those of the map centre.
                        customUserLocation.Name = data.GetStringExtra("name");
                        customUserLocation.Address = data.GetStringExtra("address");

                        var intent = new Intent(this, typeof(PaymentActivity));
                        // PaymentActivity receives the chosen address, the doctor and the
                        // appointment as JSON.
                        intent.PutExtra("CustomAddress", JsonConvert.SerializeObject(customUserLocation));
                        intent.PutExtra("Doctor", JsonConvert.SerializeObject(profile));
                        intent.PutExtra("Appointment", JsonConvert.SerializeObject(appointmentData));
                        StartActivityForResult(intent, 111);

                        firebaseAnalytics.LogEvent("appointment_confirm", bundle);
                    }
                    break;
            }
        }

        /// <summary>
        /// A booking failure leaves this screen open, so the user can press Confirm again.
        /// </summary>
        private void OnBookingError(DAL.Base.RequestError error)
        {
            loading?.Dismiss();
            ErrorDialog.Show(this, Resources.GetString(Resource.String.appointment_error), error.Message);
        }

        /// <summary>
        /// The completion screen answers with REQUEST_CONFIRMED_BOOKING, which OnActivityResult
        /// handles.
        /// </summary>
        private void OnBookingSuccess(DAL.Models.Booking.BookingResponse response)
        {
            loading?.Dismiss();

            var intent = new Intent(this, typeof(AppointmentCompleteActivity));
            StartActivityForResult(intent, AppCodes.REQUEST_CONFIRMED_BOOKING);
        }

        #endregion

        #endregion

        #region Handlers

        /// <summary>
        /// Each threshold repaints every lower star, so the number of stars painted is the rating
        /// rounded up, to at most five: 3.0 paints three, 3.2 paints four and 0 paints none. Stars
        /// are never reset, so unpainted ones keep the layout's drawable. The array must hold at
        /// least five images.
        /// </summary>
        private void HandleRating(ImageView[] ratingImages, float rating)
        {
            if (rating > 0)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.BallStarOrange);
            }

            if (rating > 1)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.BallStarOrange);
                ratingImages[1].SetImageResource(Resource.Drawable.BallStarOrange);
            }

            if (rating > 2)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.BallStarOrange);
                ratingImages[1].SetImageResource(Resource.Drawable.BallStarOrange);
                ratingImages[2].SetImageResource(Resource.Drawable.BallStarOrange);
            }

            if (rating > 3)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.BallStarOrange);
                ratingImages[1].SetImageResource(Resource.Drawable.BallStarOrange);
                ratingImages[2].SetImageResource(Resource.Drawable.BallStarOrange);
                ratingImages[3].SetImageResource(Resource.Drawable.BallStarOrange);
            }

            if (rating > 4)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.BallStarOrange);
                ratingImages[1].SetImageResource(Resource.Drawable.BallStarOrange);
                ratingImages[2].SetImageResource(Resource.Drawable.BallStarOrange);
                ratingImages[3].SetImageResource(Resource.Drawable.BallStarOrange);
                ratingImages[4].SetImageResource(Resource.Drawable.BallStarOrange);
            }
        }

        private void SetFavoriteState(bool isFavorite)
        {
            // BallHeartRed marks a favourite and BallHeartGray marks a doctor who is not one.
            imgFavorite?.SetImageResource(isFavorite ? Resource.Drawable.BallHeartRed : Resource.Drawable.BallHeartGray);
        }

        #endregion

        #region Raw

        /// <summary>
        /// Ignores the passed location and recomputes from the stored currentLocation.
        /// </summary>
        public void OnLocationChanged(Xamarin.Essentials.Location location)
        {
            GetLocationInformationAsync();
        }

        public void OnProviderDisabled(string provider)
        {

        }

        public void OnProviderEnabled(string provider)
        {

        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Android.Locations.Availability status, Bundle extras)
        {

        }

        /// <summary>
        /// Builds a Directions web service URL that asks for JSON in driving mode. The origin and
        /// destination are passed as "lat,lng" pairs, along with the key parameter.
        /// </summary>
        private string GetDirectionsUrl(LatLng origin, LatLng dest)
        {
            // Origin of route
            string str_origin = "origin=" + origin.Latitude.ToString() + "," + origin.Longitude.ToString();

            // Destination of route
            string str_dest = "destination=" + dest.Latitude.ToString() + "," + dest.Longitude.ToString();

            // Mode
            string mode = "mode=driving";

            // Building the parameters to the web service
            string parameters = str_origin + "&" + str_dest + "&" + mode + "&" + "key=" + iOSGooglePlacesApiAutoCompleteKey;

            // Output format
            string output = "json";

            // Building the url to the web service
            string url = AppUtils.WebAddress("https://maps.googleapis.com/maps/api/directions/") + output + "?" + parameters;

            return url;
        }

        /// <summary>
        /// Decodes the Google encoded polyline format. Each value is a run of 5-bit chunks, each
        /// taken as the character minus 63, and every chunk except the last has bit 0x20 set.
        /// Values are deltas from the previous point in units of 1e-5 degrees.
        /// </summary>
        private List<LatLng> DecodePolyline(string encoded)
        {
            List<LatLng> poly = new List<LatLng>();
            int index = 0, len = encoded.Length;
            int lat = 0, lng = 0;

            while (index < len)
            {
                int b, shift = 0, result = 0;
                do
                {
                    b = encoded[index++] - 63;
                    result |= (b & 0x1f) << shift;
                    shift += 5;
                } while (b >= 0x20);
                // Zigzag sign: bit 0 marks a negative value. A result of 3 gives ~1, which is -2,
                // and a result of 4 gives 2.
                int dlat = ((result & 1) != 0 ? ~(result >> 1) : (result >> 1));
                lat += dlat;

                shift = 0;
                result = 0;
                do
                {
                    b = encoded[index++] - 63;
                    result |= (b & 0x1f) << shift;
                    shift += 5;
                } while (b >= 0x20);
                int dlng = ((result & 1) != 0 ? ~(result >> 1) : (result >> 1));
                lng += dlng;
                // The running sums are scaled back to degrees: a lat of 3850000 becomes 38.5.
                LatLng p = new LatLng((((double)lat / 100000)), (((double)lng / 100000)));
                
                poly.Add(p);
            }

            return poly;
        }

        #endregion
    }
}
