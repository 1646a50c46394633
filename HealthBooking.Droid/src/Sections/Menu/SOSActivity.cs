/*
 * Finds the emergency number for the country where the device was last located and lets the user
 * dial it. OnCreate starts the location permission flow. Once permission is held, either at once
 * or through OnRequestPermissionsResult, HandleKnownLocation reverse-geocodes the last known
 * position to a country name. It then looks that name up in the EmergencyNumbers.json asset and
 * stores the dial code in the code field while showing it on the send button. SendButton_Click
 * dials only when that field is non-empty, so taps before a successful lookup do nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.Utils;
using Xamarin.Essentials;
using HealthBooking.Droid.Models;

namespace HealthBooking.Droid.Sections.Menu
{
    [Activity(Label = "SOSActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class SOSActivity : AppCompatActivity
    {
        /// <summary>
        /// Also serves as the Snackbar anchor and as the place where the lookup result or the
        /// failure text is shown.
        /// </summary>
        Button sendButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_sos);

            var backButton = FindViewById<ImageView>(Resource.Id.BackButton);
            sendButton = FindViewById<Button>(Resource.Id.btn_send);

            backButton.Click += BackButton_Click;
            sendButton.Click += SendButton_Click;

            GetLocationPermission();
        }

        /// <summary>
        /// HandleKnownLocation writes this field and SendButton_Click reads it. It stays empty
        /// until a lookup finds a number.
        /// </summary>
        string code = string.Empty;

        void SendButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(code))
            {
                PlacePhoneCall(code);
            }
        }

        public void PlacePhoneCall(string number)
        {
            try
            {
                // Opens the dialer with the number. Every exception is caught and ignored, so a
                // device without a dialer leaves the screen as it was.
                PhoneDialer.Open(number);
            }
            catch (ArgumentNullException)
            {
            }
            catch (FeatureNotSupportedException)
            {
            }
            catch (Exception)
            {
            }
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        public override void OnRequestPermissionsResult(int requestCode,
                                                        string[] permissions,
                                                        [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == AppCodes.REQUEST_LOCATION)
            {
                // Received permission result for location permission.
                if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    Snackbar.Make(sendButton, Resources.GetString(Resource.String.permission_location_available), Snackbar.LengthShort).Show();

                    // Permission was just granted, so the lookup runs now; OnCreate skipped it
                    // because the permission was not yet held.
                    HandleKnownLocation();
                }
                else
                {
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.permission_location_rationale), Resources.GetString(Resource.String.permission_location_request));
                }
            }
        }

        void GetLocationPermission()
        {
            // Unlike the home screen, a permission that is already held starts the country lookup
            // straight away.
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
            {
                HandleKnownLocation();
                return;
            }

            if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
            {
                Snackbar.Make(sendButton, Resources.GetString(Resource.String.permission_location_request), Snackbar.LengthIndefinite)
                        .SetAction("OK", v => RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION))
                        .Show();
            }
            else
            {
                // Finally request permissions with the list of permissions and Id
                RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION);
            }
        }

        async Task HandleKnownLocation()
        {
            try
            {
                // Uses only the cached last position and asks for no new fix, so a device with no
                // cached location ends on the failure text.
                Xamarin.Essentials.Location location = await Geolocation.GetLastKnownLocationAsync();

                if (location != null)
                {
                    Geocoder geocoder = new Geocoder(this);
                    // At most one address is requested, so addresses[0] is the only candidate.
                    IList<Address> addresses = geocoder.GetFromLocation(location.Latitude, location.Longitude, 1);

                    if (addresses.Count > 0)
                    {
                        var countryName = addresses[0].CountryName;

                        if (!string.IsNullOrEmpty(countryName))
                        {
                            // A missing entry sets code to "", which turns the call button into a
                            // no-op.
                            var emergencyNumber = FileAccessUtils.GetEmergencyCodeFromJson(this.Assets, "EmergencyNumbers.json", countryName);
                            code = emergencyNumber != null ? emergencyNumber.dial_code : "";
                            // For example, a country C whose entry has dial code D makes the
                            // button read "C - D". A missing entry shows "C - " and leaves code
                            // empty.
                            sendButton.Text = countryName + " - " + code;
                        }
                        else
                        {
                            sendButton.Text = Resources.GetString(Resource.String.could_not_find_country);
                        }
                    }
                    else
                    {
                        sendButton.Text = Resources.GetString(Resource.String.could_not_find_country);
                    }
                }
                else
                {
                    // Every failure path, including the exception handlers below, shows the same
                    // could-not-find-country text and leaves code unchanged.
                    sendButton.Text = Resources.GetString(Resource.String.could_not_find_country);
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
                sendButton.Text = Resources.GetString(Resource.String.could_not_find_country);
            }
            catch (FeatureNotEnabledException fneEx)
            {
                // Handle not enabled on device exception
                sendButton.Text = Resources.GetString(Resource.String.could_not_find_country);
            }
            catch (PermissionException pEx)
            {
                // Handle permission exception
                sendButton.Text = Resources.GetString(Resource.String.could_not_find_country);
            }
            catch (Exception ex)
            {
                // Unable to get location
                sendButton.Text = Resources.GetString(Resource.String.could_not_find_country);
            }
        }
    }
}
