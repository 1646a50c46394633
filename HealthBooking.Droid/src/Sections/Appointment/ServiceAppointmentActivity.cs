/*
 * Lets the user book an immediate service with one doctor at a place picked on a map, then drives
 * the booking through a chain of sub-screens. OnCreate fills the doctor details from the Doctor
 * JSON extra, starts the map and asks for location permission; once a last known position exists,
 * customUserLocation is created, reverse-geocoded and then follows every camera move. Confirm
 * opens the address screen, its result opens PaymentActivity, a paid result sends the booking
 * request, and its success opens the completion screen, whose Ok result closes this activity too.
 * OnActivityResult routes each step by request code.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Firebase.Analytics;
using FFImageLoading;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Appointements;
using HealthBooking.BL.Models.Booking;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Booking;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Droid.Sections.Appointment.Payments;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.UI.Drawables;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace HealthBooking.Droid.Sections.Appointment
{
    [Activity(Label = "ServiceAppointmentActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class ServiceAppointmentActivity : Android.Support.V7.App.AppCompatActivity, IOnMapReadyCallback
    {
        private const int RequestLocationId = AppCodes.REQUEST_LOCATION;
        /// <summary>
        /// OnActivityResult uses these four codes as switch case labels, so they must all differ or
        /// the switch will not compile; the AppCodes values therefore can't equal 111.
        /// </summary>
        private const int StartAppointmentPaymentId = 111;
        private const int StartAppointmentCompletedId = AppCodes.REQUEST_CONFIRMED_BOOKING;
        private const int StartAppointmentAddressId = AppCodes.REQUEST_ADDRESS_BOOKING;

        /// <summary>
        /// One dialog shared by the favourite toggle and the booking request; each of their success
        /// and error callbacks dismisses it.
        /// </summary>
        private LoadingDialog loading;
        /// <summary>
        /// The device's last known fix; it sets the first camera position and the first geocode,
        /// and panning the map never updates it.
        /// </summary>
        private Xamarin.Essentials.Location currentLocation;
        /// <summary>
        /// The place that will be booked. It stays null until a fix is found; after that, camera
        /// moves overwrite its coordinates and texts, and the address screen can overwrite its name
        /// and address once more before payment.
        /// </summary>
        private Location customUserLocation;
        /// <summary>
        /// Null until OnMapReady runs, which is why the camera update checks it.
        /// </summary>
        private GoogleMap map;

        private ImageView imgFavorite;
        private TextView txtClinic;
        private TextView txtAddress;

        private DoctorData profile;
        /// <summary>
        /// Read from the Interactable extra with a default of true; false hides the cancel and
        /// confirm buttons, so the screen only shows the doctor.
        /// </summary>
        private bool interactable = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_service_appointment);
            TextView txtImediateServiceTitle = FindViewById<TextView>(Resource.Id.txtImediateServiceTitle);
            TextView txtDate = FindViewById<TextView>(Resource.Id.txtDate);
            TextView txtTime = FindViewById<TextView>(Resource.Id.txtTime);
            ImageView imageDoctorProfile = FindViewById<ImageView>(Resource.Id.image_DoctorProfile);
            TextView txtDoctorName = FindViewById<TextView>(Resource.Id.txt_DoctorName);
            TextView txtLanguage = FindViewById<TextView>(Resource.Id.txtLanguages);
            TextView txtExpertise = FindViewById<TextView>(Resource.Id.txt_Expertise);
            TextView txtCost = FindViewById<TextView>(Resource.Id.txt_Cost);
            TextView txtWaitTime = FindViewById<TextView>(Resource.Id.txt_WaitTime);
            imgFavorite = FindViewById<ImageView>(Resource.Id.imgFavorite);
            ImageView imgRating1 = FindViewById<ImageView>(Resource.Id.img_rating1);
            ImageView imgRating2 = FindViewById<ImageView>(Resource.Id.img_rating2);
            ImageView imgRating3 = FindViewById<ImageView>(Resource.Id.img_rating3);
            ImageView imgRating4 = FindViewById<ImageView>(Resource.Id.img_rating4);
            ImageView imgRating5 = FindViewById<ImageView>(Resource.Id.img_rating5);
            ImageView[] imgRatings = { imgRating1, imgRating2, imgRating3, imgRating4, imgRating5 };

            txtClinic = FindViewById<TextView>(Resource.Id.txt_LocalName);
            txtAddress = FindViewById<TextView>(Resource.Id.txt_Address);
            EditText searchEditText = FindViewById<EditText>(Resource.Id.editText_SearchTerm);
            Button btnCancel = FindViewById<Button>(Resource.Id.btn_cancel);
            Button btnConfirm = FindViewById<Button>(Resource.Id.btn_confirm);

            profile = JsonConvert.DeserializeObject<DoctorData>(Intent.GetStringExtra("Doctor"));
            interactable = Intent.GetBooleanExtra("Interactable", true);

            // The one AvailabilityDate is shown three ways: weekday, day-month, and hour-minute in
            // the title view.
            txtDate.Text = DateUtils.FormatWeekDay(profile.AvailabilityDate);
            txtTime.Text = DateUtils.FormatDateTimeDayMonth(profile.AvailabilityDate);
            txtImediateServiceTitle.Text = DateUtils.FormatDateTimeHourMinutes(profile.AvailabilityDate);

            if (!string.IsNullOrEmpty(profile.ImageURL))
            {
                var imageUrl = AppUtils.AzureStorageEndPoint_Doctor + profile.ImageURL;
                ImageService.Instance.LoadUrl(imageUrl).Into(imageDoctorProfile);
            }

            txtDoctorName.Text = profile.Name;
            txtExpertise.Text = string.IsNullOrEmpty(profile.Specialty) ? Resources.GetString(Resource.String.generic_generalpractice) : LangUtils.GetSpecialtyFromAppCode(profile.Specialty);
            txtLanguage.Text = Droid.Support.Utils.StringUtils.GetLinkedLanguage(profile.Languages);
            // A positive cost is shown with a euro sign, so 30 reads "30€"; zero or less shows the
            // free text.
            txtCost.Text = profile.Cost > 0 ? profile.Cost.ToString() + "€" : Resources.GetString(Resource.String.generic_free);
            // With a positive MinWaitTime, the formatted minimum and maximum are joined by " - "
            // and followed by the minutes label; otherwise the normal text is shown and
            // MaxWaitTime is not read.
            txtWaitTime.Text = profile.MinWaitTime > 0 ? Utilities.StringUtils.GetFormattedWaitTime(profile.MinWaitTime) + " - " + Utilities.StringUtils.GetFormattedWaitTime(profile.MaxWaitTime) + Resources.GetString(Resource.String.generic_min) : Resources.GetString(Resource.String.generic_normal);
            // The first heart state comes from the locally held user; a later toggle replaces it
            // with the server's answer.
            SetFavoriteState(UserManager.Instance.IsDoctorFavorite(profile.ID));
            HandleRating(imgRatings, profile.Rating);
            // Both address lines stay blank until reverse geocoding of the device position or of
            // the map centre fills them.
            txtClinic.Text = string.Empty;
            txtAddress.Text = string.Empty;

            searchEditText.Click += SearchEditText_Click;
            btnCancel.Click += BtnCancel_Click;
            btnConfirm.Click += BtnConfirm_Click;
            imgFavorite.Click += ImgFavorite_Click;

            // The map and the location fix can arrive in either order. OnMapReady and
            // HandleKnownLocation both call GetLocationInformationAsync, and it moves the camera
            // only when both are present, so whichever comes second centres the map.
            SetUpMap();
            btnCancel.Visibility = !interactable ? ViewStates.Gone : ViewStates.Visible;
            btnConfirm.Visibility = !interactable ? ViewStates.Gone : ViewStates.Visible;
            loading = new LoadingDialog();
            GetLocationPermission();
        }

        private void SearchEditText_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With permission already granted it goes straight to the last known location; otherwise
        /// it asks, first showing an explanation when Android reports that the user has declined
        /// before.
        /// </summary>
        private void GetLocationPermission()
        {
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                HandleKnownLocation();
            }
            else
            {
                if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
                {
                    // The snackbar is anchored to the favourite icon only so it has a view to
                    // attach to; it stays until OK is tapped, and that tap makes the actual
                    // request.
                    Snackbar.Make(imgFavorite, Resources.GetString(Resource.String.geolocationpermission_denied_message), Snackbar.LengthIndefinite).SetAction("OK", (v) =>
                    {
                        RequestPermissions(LocationUtils.PermissionsLocation, RequestLocationId);
                    }).Show();
                }
                else
                {
                    RequestPermissions(LocationUtils.PermissionsLocation, RequestLocationId);
                }
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
            // Only the location request is handled, and only the first result is checked; an empty
            // result array, as when the request is interrupted, is treated as a denial.
            if (requestCode == RequestLocationId)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    Snackbar.Make(imgFavorite, Resources.GetString(Resource.String.geolocationpermission_granted_message), Snackbar.LengthShort).Show();

                    HandleKnownLocation();
                }
                else
                {
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.title_error), Resources.GetString(Resource.String.geolocationpermission_denied_message));
                }
            }
        }

        /// <summary>
        /// Uses the cached last known position, not a fresh fix. A null result leaves
        /// customUserLocation null, so the confirm button asks for location again instead of
        /// continuing.
        /// </summary>
        private async Task HandleKnownLocation()
        {
            try
            {
                currentLocation = await Xamarin.Essentials.Geolocation.GetLastKnownLocationAsync();
                if (currentLocation != null)
                {
                    // currentLocation and customUserLocation are set together here, so code that
                    // finds currentLocation set can rely on customUserLocation too; name and
                    // address stay empty until geocoding fills them.
                    customUserLocation = new Location(string.Empty, string.Empty, currentLocation.Latitude, currentLocation.Longitude);
                    GetLocationInformationAsync();
                }
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException fnsEx)
            {
            }
            catch (Xamarin.Essentials.FeatureNotEnabledException fneEx)
            {
            }
            catch (Xamarin.Essentials.PermissionException pEx)
            {
            }
            catch (Exception ex)
            {
            }
        }

        private async Task GetLocationInformationAsync()
        {
            // The address is resolved before the camera moves; the move then raises CameraChange,
            // which geocodes the camera target again.
            await GetAddress();

            
            if (map != null && currentLocation != null)
            {
                map?.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(currentLocation.Latitude, currentLocation.Longitude), LocationUtils.MAP_ZOOM));
            }
        }

        /// <summary>
        /// The ?. operators turn a null geocoder result into empty parts, so Name becomes " " and
        /// Address " , ". The coordinates are left as the fix set them.
        /// </summary>
        private async Task GetAddress()
        {
            if (currentLocation != null)
            {
                Android.Locations.Address addressReverseGeoCoded = await LocationUtils.ReverseGeocodeCurrentLocation(this, new LatLng(currentLocation.Latitude, currentLocation.Longitude));
                customUserLocation.Name = $"{addressReverseGeoCoded?.Thoroughfare} {addressReverseGeoCoded?.SubThoroughfare}";
                customUserLocation.Address = $"{addressReverseGeoCoded?.PostalCode} {addressReverseGeoCoded?.Locality}, {addressReverseGeoCoded?.CountryName}";
                txtClinic.Text = customUserLocation.Name;
                txtAddress.Text = customUserLocation.Address;
            }
        }

        private void SetUpMap()
        {
            // GetMapAsync calls OnMapReady on this activity once the map exists; without the
            // fragment in the layout, map stays null and the camera is never moved.
            TouchableMapFragment mapFragment = (TouchableMapFragment)SupportFragmentManager.FindFragmentById(Resource.Id.map);
            if (mapFragment != null)
            {
                mapFragment.GetMapAsync(this);
            }
        }

        /// <summary>
        /// The blue-dot layer is on when location is already granted but its button is hidden, so the
        /// camera target chosen by panning is the picked location.
        /// </summary>
        public void OnMapReady(GoogleMap googleMap)
        {
            map = googleMap;
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                map.MyLocationEnabled = true;
            }
            map.UiSettings.MyLocationButtonEnabled = false;
            map.CameraChange += Map_CameraChange;
            GetLocationInformationAsync();
        }

        private void Map_CameraChange(object sender, GoogleMap.CameraChangeEventArgs e)
        {
            // Each camera change, including the animated one from GetLocationInformationAsync,
            // geocodes the new centre, so the picked place is whatever ends up under the middle of
            // the map.
            LatLng pickedLatLng = map.CameraPosition.Target;
            CameraUpdateLocation(pickedLatLng);
        }

        private void ImgFavorite_Click(object sender, EventArgs e)
        {
            // The dialog stays up until OnToggleFavoritesSuccess or OnToggleFavoritesError
            // dismisses it.
            loading.Show(SupportFragmentManager, "LoadingDialog");
            var user = BL.EntityManagers.UserManager.Instance.ActiveUser;
            // City and country come from the doctor's own location address, not the patient's; a
            // service carries no location, so it sends none.
            ToggleFavoriteRequest request = new ToggleFavoriteRequest(profile.ID, user.Id, Utilities.StringUtils.GetCityAndCountry(profile.Location?.Address));
            RequestHandler<ToggleFavoriteResponse> callback = new RequestHandler<ToggleFavoriteResponse>(OnToggleFavoritesSuccess, OnToggleFavoritesError);
            UserManager.ToogleFavorite(request, callback);
        }

        private void OnToggleFavoritesSuccess(ToggleFavoriteResponse response)
        {
            // The icon follows the server's IsFavorite rather than flipping locally, and the
            // active user is reloaded so the locally held user matches the change.
            SetFavoriteState(response.IsFavorite);
            BL.EntityManagers.UserManager.Instance.ReloadActiveUser();
            loading?.Dismiss();
        }

        private void OnToggleFavoritesError(RequestError error)
        {
            // The numeric error code becomes the dialog title and the server message its body.
            ErrorDialog.Show(this, error.ErrorCode.ToString(), error.Message);
            loading?.Dismiss();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Cancel behaves exactly like the back key.
            OnBackPressed();
        }

        /// <summary>
        /// customUserLocation is null until a location has been found, so confirming without one asks
        /// for the location again.
        /// </summary>
        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            if (customUserLocation == null)
            {
                GetLocationPermission();
                return;
            }

            // The address screen gets the geocoded name and address as starting values; its Ok
            // result continues in OnActivityResult.
            var intent = new Intent(this, typeof(AppointmentAddressActivity));
            intent.PutExtra("name", customUserLocation.Name);
            intent.PutExtra("address", customUserLocation.Address);
            StartActivityForResult(intent, StartAppointmentAddressId);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Every analytics event logged by this method carries the doctor serialized as JSON
            // under one key.
            var bundle = new Bundle();
            bundle.PutString("appointment_request_doctor", JsonConvert.SerializeObject(profile));

            FirebaseAnalytics analytics = FirebaseAnalytics.GetInstance(this);

            switch (requestCode)
            {
                case StartAppointmentPaymentId:
                    if (resultCode == Result.Ok)
                    {
                        // PurchaseId from the payment result is sent as the booking's payment
                        // reference.
                        var paymentId = data.GetStringExtra("PurchaseId");
                        loading.Show(this.SupportFragmentManager, "LoadingDialog");
                        var user = BL.EntityManagers.UserManager.Instance.ActiveUser;
                        // The booking uses the current time, the doctor's numeric cost and
                        // customUserLocation as it stands: name and address from the address
                        // screen, coordinates from the last camera move.
                        ServiceBookingRequest request = new ServiceBookingRequest(profile.ID, paymentId, user.Id, user.Name, DateTime.Now, profile.Cost, customUserLocation);
                        RequestHandler<BookingResponse> callback = new RequestHandler<BookingResponse>(OnBookingSuccess, OnBookingError);
                        BookingManager.BookServiceAppointment(request, callback);
                        analytics.LogEvent("appointment_payment", bundle);
                    }
                    break;
                case StartAppointmentCompletedId:
                    // Ok from the completion screen closes this activity with Ok as well; the
                    // completed event is logged whatever the result code.
                    if (resultCode == Result.Ok)
                    {
                        var intent = new Intent();
                        SetResult(Result.Ok, intent);
                        Finish();
                    }
                    analytics.LogEvent("appointment_completed", bundle);
                    break;
                    
                case StartAppointmentAddressId:
                    if (resultCode == Result.Ok)
                    {
                        // customUserLocation is non-null here because the address screen is only
                        // started once it exists.
                        customUserLocation.Name = data.GetStringExtra("name");
                        customUserLocation.Address = data.GetStringExtra("address");

                        // The appointment cost is a string: a cost of 30 becomes "30" and zero
                        // becomes the free text, while the euro sign travels separately as the
                        // currency argument.
                        string cost = profile.Cost > 0 ? profile.Cost.ToString() : Resources.GetString(Resource.String.generic_free);

                        // The appointment is stamped with the current time and the
                        // immediate-service slot type; the chosen location goes to PaymentActivity
                        // both inside it and as the separate CustomAddress extra.
                        AppointmentData appointment = new AppointmentData(string.Empty, customUserLocation, DateTime.Now, cost, "€", SlotType.ImediateService);
                        var intent = new Intent(this, typeof(PaymentActivity));
                        intent.PutExtra("CustomAddress", JsonConvert.SerializeObject(customUserLocation));
                        intent.PutExtra("Doctor", JsonConvert.SerializeObject(profile));
                        intent.PutExtra("Appointment", JsonConvert.SerializeObject(appointment));
                        StartActivityForResult(intent, StartAppointmentPaymentId);
                        analytics.LogEvent("appointment_confirm", bundle);
                    }
                    break;
            }
        }

        private void OnBookingError(RequestError error)
        {
            loading?.Dismiss();
            ErrorDialog.Show(this, this.Resources.GetString(Resource.String.title_book_appoitment_error), error.Message);
        }

        private void OnBookingSuccess(BookingResponse response)
        {
            // The dialog is dismissed before the completion screen opens; that screen's result
            // comes back under the completed request code.
            loading?.Dismiss();
            var intent = new Intent(this, typeof(AppointmentCompleteActivity));
            StartActivityForResult(intent, StartAppointmentCompletedId);
        }

        /// <summary>
        /// Each threshold fills every star up to it, so the highest one passed decides: rating 3.5
        /// passes 0, 1, 2 and 3 and fills four stars, while exactly 3 fills three. Stars above the
        /// rating keep their layout image, and a rating of 0 or less changes none.
        /// </summary>
        private void HandleRating(ImageView[] ratingImages, float rating)
        {
            if (rating > 0)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.ic_icon_star);
            }
            if (rating > 1)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.ic_icon_star);
                ratingImages[1].SetImageResource(Resource.Drawable.ic_icon_star);
            }
            if (rating > 2)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.ic_icon_star);
                ratingImages[1].SetImageResource(Resource.Drawable.ic_icon_star);
                ratingImages[2].SetImageResource(Resource.Drawable.ic_icon_star);
            }
            if (rating > 3)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.ic_icon_star);
                ratingImages[1].SetImageResource(Resource.Drawable.ic_icon_star);
                ratingImages[2].SetImageResource(Resource.Drawable.ic_icon_star);
                ratingImages[3].SetImageResource(Resource.Drawable.ic_icon_star);
            }
            if (rating > 4)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.ic_icon_star);
                ratingImages[1].SetImageResource(Resource.Drawable.ic_icon_star);
                ratingImages[2].SetImageResource(Resource.Drawable.ic_icon_star);
                ratingImages[3].SetImageResource(Resource.Drawable.ic_icon_star);
                ratingImages[4].SetImageResource(Resource.Drawable.ic_icon_star);
            }
        }

        private void SetFavoriteState(bool isFavorite)
        {
            imgFavorite?.SetImageResource(isFavorite ? Resource.Drawable.ic_favorite_clicked : Resource.Drawable.ic_favorite_unclicked);
        }

        private string GetDirectionsUrl(LatLng origin, LatLng dest)
        {
            string str_origin = "origin=" + origin.Latitude.ToString() + "," + origin.Longitude.ToString();
            string str_dest = "destination=" + dest.Latitude.ToString() + "," + dest.Longitude.ToString();
            string mode = "mode=driving";
            string key = "key=" + AppUtils.iOSGooglePlacesApiAutoCompleteKey;
            string parameters = str_origin + "&" + str_dest + "&" + mode + "&" + key;
            string output = "json";
            string url = AppUtils.WebAddress("https://maps.googleapis.com/maps/api/directions/") + output + "?" + parameters;

            return url;
        }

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

                LatLng p = new LatLng((lat / 1E5), lng / 1E5);
                poly.Add(p);
            }

            return poly;
        }

        /// <summary>
        /// Returns early until a fix has created customUserLocation, so panning before then changes
        /// nothing. Unlike GetAddress, it also stores the new coordinates, and these are the ones
        /// later booked.
        /// </summary>
        private async void CameraUpdateLocation(LatLng location)
        {
            if (customUserLocation == null)
            {
                return;
            }
            Android.Locations.Address addressReverseGeoCoded = await LocationUtils.ReverseGeocodeCurrentLocation(this, new LatLng(location.Latitude, location.Longitude));
            customUserLocation.Name = $"{addressReverseGeoCoded?.Thoroughfare} {addressReverseGeoCoded?.SubThoroughfare}";
            customUserLocation.Address = $"{addressReverseGeoCoded?.PostalCode} {addressReverseGeoCoded?.Locality}, {addressReverseGeoCoded?.CountryName}";
            customUserLocation.Latitude = location.Latitude;
            customUserLocation.Longitude = location.Longitude;
            txtClinic.Text = customUserLocation.Name;
            txtAddress.Text = customUserLocation.Address;
        }
    }
}
