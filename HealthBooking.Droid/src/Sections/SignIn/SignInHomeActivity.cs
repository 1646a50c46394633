/*
 * Entry screen for signing in. It offers the email sign-in screen, Facebook and Google sign-in,
 * and an emergency call button whose number depends on the device's location. Facebook and Google
 * share one path: the provider's user id becomes the username, and its hash with
 * AppUtils.PrivateKey becomes the password for LoginManager.UserRegistration. An AlreadyRegistered
 * error falls back to LoginManager.Login with the same pair. loginType, fbUser and gUser record
 * which provider started the flow and are read by the shared callbacks, so they are set before
 * each request is sent. On creation the screen also asks for fine location permission and, once it
 * is granted, looks up the country to fill in the emergency code and the button label.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Widget;
using HealthBooking.BL;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Users;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models;
using HealthBooking.DAL.Models.Facebook;
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Sections.Camera;
using HealthBooking.Droid.Sections.Dashboard;
using Android.Views;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using Newtonsoft.Json;
using Plugin.FacebookClient;
using Xamarin.Essentials;
using static Android.Gms.Common.Apis.GoogleApiClient;

namespace HealthBooking.Droid.Sections.SignIn
{
    [Activity(Label = "SignInActivity", Theme = "@style/HealthBooking.Base",
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize)]
    public class SignInHomeActivity : AppCompatActivity, IOnConnectionFailedListener
    {
        private LoadingDialog loading;
        private RelativeLayout relativeLayout;
        private Button emergencyButton;

        private SlotType dashboardType;
        /// <summary>
        /// Set just before a provider registration request. The shared callbacks use it to choose
        /// between fbUser and gUser, so it must match the provider whose request is in flight.
        /// </summary>
        private LoginTypeDetail loginType;

        private FacebookUser fbUser;
        private FacebookResponse<string> fbLoginDetails;

        private GoogleSignInAccount gUser;
        /// <summary>
        /// EnableAutoManage ties the client's connection to this activity's lifecycle and routes
        /// connection failures to OnConnectionFailed.
        /// </summary>
        private GoogleApiClient mGoogleApiClient;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_signin_home);

            ImageButton closeButton = FindViewById<ImageButton>(Resource.Id.closeButton);
            Button signInButton = FindViewById<Button>(Resource.Id.signInButton);
            ImageView facebookButton = FindViewById<ImageView>(Resource.Id.facebookButton);
            ImageView googleButton = FindViewById<ImageView>(Resource.Id.googleButton);
            relativeLayout = FindViewById<RelativeLayout>(Resource.Id.relativeLayout);
            emergencyButton = FindViewById<Button>(Resource.Id.emergencyButton);

            emergencyButton.Click += EmergencyButton_Click;

            closeButton.Click += CloseButton_Click;
            signInButton.Click += SignInButton_Click;
            facebookButton.Click += FacebookButton_Click;
            googleButton.Click += GoogleButton_Click;

            // Registers this activity with the Facebook plugin. The plugin's login results come
            // back through OnActivityResult, which forwards them to FacebookClientManager.
            FacebookClientManager.Initialize(this);

            // Default Google sign-in with the email scope added. Only the account id, photo URL
            // and display name are used later.
            GoogleSignInOptions options = new GoogleSignInOptions.Builder(GoogleSignInOptions.DefaultSignIn)
                .RequestEmail()
                .Build();

            mGoogleApiClient = new GoogleApiClient.Builder(this)
            .EnableAutoManage(this, this)
            .AddApi(Auth.GOOGLE_SIGN_IN_API, options)
            .Build();

            // Reads the "DashboardType" extra as JSON and passes it on unchanged to whichever
            // screen comes next.
            dashboardType = JsonConvert.DeserializeObject<SlotType>(Intent.GetStringExtra("DashboardType"));

            loading = new LoadingDialog();

            // Starts the permission request and location lookup as soon as the screen is created,
            // so the emergency number can be filled in early.
            GetLocationPermission();
        }

        /// <summary>
        /// Dial code for the detected country. It stays empty until HandleKnownLocation finds a
        /// match, and while it is empty the emergency button does nothing.
        /// </summary>
        string code = string.Empty;

        private void EmergencyButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(code))
            {
                PlacePhoneCall(code);
            }
        }

        /// <summary>
        /// Hands the number to the Xamarin.Essentials PhoneDialer. Every exception it raises is
        /// caught and ignored, so a device without a dialer leaves the screen unchanged.
        /// </summary>
        public void PlacePhoneCall(string number)
        {
            try
            {
                PhoneDialer.Open(number);
            }
            catch (ArgumentNullException anEx)
            {

            }
            catch (FeatureNotSupportedException ex)
            {
            }
            // Other error has occurred.
            catch (Exception ex)
            {
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Hides the relativeLayout panel; nothing in this screen shows it again.
            relativeLayout.Visibility = Android.Views.ViewStates.Gone;
        }

        private void SignInButton_Click(object sender, EventArgs e)
        {
            Intent i = new Intent(Application.Context, typeof(SignInActivity));
            i.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
            StartActivity(i);
        }

        /// <summary>
        /// Waits for the Facebook data request, then branches on its status. The loading dialog and
        /// the registration call happen only for Completed.
        /// </summary>
        private async void FacebookButton_Click(object sender, EventArgs e)
        {
            await GetFBDataAsync();

            switch (fbLoginDetails.Status)
            {
                case FacebookActionStatus.Completed:

                    loading.Show(SupportFragmentManager, "LoadingDialog");

                    // Data holds JSON for the requested fields. If it deserializes to null, no
                    // request is sent and an error dialog is shown instead.
                    fbUser = JsonConvert.DeserializeObject<FacebookUser>(fbLoginDetails.Data);

                    if (fbUser != null)
                    {
                        loginType = LoginTypeDetail.Facebook;

                        // The Facebook id serves as both the username and, once hashed, the
                        // password. The same account therefore always produces the same
                        // credentials, which the AlreadyRegistered fallback relies on.
                        BL.Models.Login.UserRegistrationRequest request = new BL.Models.Login.UserRegistrationRequest(fbUser.id, Encryption.GenerateHash(fbUser.id, AppUtils.PrivateKey));
                        RequestHandler<UserLoginResponse> rh = new RequestHandler<UserLoginResponse>(OnUserRegistrationSuccess, OnUserRegistrationError);

                        LoginManager.UserRegistration(request, rh);
                    }
                    else
                    {
                        ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), Resources.GetString(Resource.String.CannotGetUserDataFacebook));
                    }
                    
                    break;
                case FacebookActionStatus.Error:
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), fbLoginDetails.Message);
                    break;
                case FacebookActionStatus.Unauthorized:
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), fbLoginDetails.Message);
                    break;
                // Canceled does nothing, and the user stays on this screen.
                case FacebookActionStatus.Canceled:
                    break;
            }
        }

        private async System.Threading.Tasks.Task GetFBDataAsync()
        {
            // The first array lists the user fields to fetch, including a 256 by 256 picture whose
            // URL is later read from fbUser.picture.data.url. The second lists the permissions to
            // ask for.
            fbLoginDetails = await CrossFacebookClient.Current.RequestUserDataAsync(new string[] { "email", "gender", "name", "birthday", "picture.width(256).height(256)" }, new string[] { "email", "user_birthday" });
        }

        private void GoogleButton_Click(object sender, EventArgs e)
        {
            Intent signInIntent = Auth.GoogleSignInApi.GetSignInIntent(mGoogleApiClient);
            // The result comes back in OnActivityResult under the request code
            // AppCodes.GOOGLE_SIGN_IN.
            StartActivityForResult(signInIntent, AppCodes.GOOGLE_SIGN_IN);
        }

        /// <summary>
        /// Mirrors the Facebook path, using the Google account id as both username and hash source.
        /// The loading dialog is shown only when sign-in succeeded.
        /// </summary>
        void HandleSignInResult(GoogleSignInResult result)
        {
            if (result.IsSuccess)
            {
                loading.Show(SupportFragmentManager, "LoadingDialog");

                gUser = result.SignInAccount;

                loginType = LoginTypeDetail.Google;

                BL.Models.Login.UserRegistrationRequest request = new BL.Models.Login.UserRegistrationRequest(gUser.Id, Encryption.GenerateHash(gUser.Id, AppUtils.PrivateKey));
                RequestHandler<UserLoginResponse> rh = new RequestHandler<UserLoginResponse>(OnUserRegistrationSuccess, OnUserRegistrationError);

                LoginManager.UserRegistration(request, rh);
            }
            else
            {
                ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), Resources.GetString(Resource.String.CannotGetUserDataFacebook));
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // result returned from launching the Intent from GoogleSignInApi.getSignInIntent(...);
            if (requestCode == AppCodes.GOOGLE_SIGN_IN)
            {
                // The Google result is handled whatever the resultCode is; HandleSignInResult
                // decides by IsSuccess.
                GoogleSignInResult result = Auth.GoogleSignInApi.GetSignInResultFromIntent(data);
                HandleSignInResult(result);
            }
            else if (resultCode == Result.Ok)
            {
                // Other request codes go to the Facebook plugin, but only when the result is Ok.
                FacebookClientManager.OnActivityResult(requestCode, resultCode, data);
            }
        }

        private void OnUserRegistrationError(RequestError error)
        {
            //user already exists on server, lets login with the same data
            if (error.ErrorCode == ErrorCodes.AlreadyRegistered)
            {
                // Rebuilds the registration credentials from the provider chosen by loginType:
                // Facebook uses fbUser, and anything else uses gUser. The login therefore sends
                // exactly the id and hash that registration tried.
                string username = loginType == LoginTypeDetail.Facebook ? fbUser.id : gUser.Id;
                string password = Encryption.GenerateHash(loginType == LoginTypeDetail.Facebook ? fbUser.id : gUser.Id, AppUtils.PrivateKey);
                // Sent with LoginTypeDefault and LoginTypeDetail.Normal whichever provider started
                // the flow.
                BL.Models.Login.LoginRequest request = new BL.Models.Login.LoginRequest(BL.Models.Login.LoginType.LoginTypeDefault, LoginTypeDetail.Normal, username, password);
                RequestHandler<UserLoginResponse> rh = new RequestHandler<UserLoginResponse>(OnUserLoginSuccess, OnUserLoginError);

                LoginManager.Login(request, rh);              
            }
            else
            {
                ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), error.ErrorCode + " " + error.Message);
                loading?.Dismiss();
            }
        }

        /// <summary>
        /// For a new account, copies the provider's picture URL and display name onto the active
        /// user, saves it, and opens the profile photo screen.
        /// </summary>
        private void OnUserRegistrationSuccess(UserLoginResponse response)
        {
            loading?.Dismiss();

            string url = string.Empty;
            string name = string.Empty;
            switch (loginType)
            {
                case LoginTypeDetail.Facebook:
                    url = fbUser.picture.data.url;
                    name = fbUser.name;
                    break;
                case LoginTypeDetail.Google:
                    // PhotoUrl can be null. The null-conditional then leaves url null, and the
                    // IsNullOrEmpty check below skips SetImage.
                    url = gUser.PhotoUrl?.ToString();
                    name = gUser.DisplayName;
                    break;
                case LoginTypeDetail.Normal:
                    break;
            }


            // Depends on the registration call having set UserManager.Instance.ActiveUser.
            User user = UserManager.Instance.ActiveUser;

            if (!string.IsNullOrEmpty(url))
            {
                user.SetImage(url);
            }

            if (!string.IsNullOrEmpty(name))
            {
                user.SetName(name);
            }

            // Saved once after both optional updates. For Normal, nothing is changed before the
            // save.
            user.Save();

            Intent i = new Intent(Application.Context, typeof(ProfilePhotoActivity));
            i.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
            StartActivity(i);
        }

        private void OnUserLoginError(RequestError error)
        {
            loading?.Dismiss();

            ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), error.ErrorCode + " " + error.Message);

        }

        /// <summary>
        /// Uses the same routing as the email sign-in screen: the dashboard with the back stack
        /// cleared for a complete profile, and the profile photo screen otherwise.
        /// </summary>
        private void OnUserLoginSuccess(UserLoginResponse response)
        {
            loading?.Dismiss();

            User user = UserManager.Instance.ActiveUser;

            if (user.IsProfileComplete())
            {
                Intent i = new Intent(Application.Context, typeof(DashboardActivity));
                i.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
                i.SetFlags(ActivityFlags.ClearTop);
                StartActivity(i);
                FinishAffinity();
            }
            else
            {
                Intent i = new Intent(Application.Context, typeof(ProfilePhotoActivity));
                i.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
                StartActivity(i);
            }
        }

        /// <summary>
        /// Called by the auto-managed GoogleApiClient when it cannot connect. Only the connection's
        /// error message is shown.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult result)
        {
            ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), result.ErrorMessage);
        }

        /// <summary>
        /// Reacts only to the location request code and checks just the first grant result. A grant
        /// triggers the location lookup; a refusal shows an explanation dialog.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == AppCodes.REQUEST_LOCATION)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    Snackbar.Make(emergencyButton, Resources.GetString(Resource.String.LocationGranted), Snackbar.LengthShort).Show();

                    HandleKnownLocation();
                }
                else
                {
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.LocationGrantedPermissionTitle), Resources.GetString(Resource.String.LocationGrantedPermissionText));
                }
            }
        }

        private void GetLocationPermission()
        {
            // With permission already granted, the location is looked up immediately and no prompt
            // appears.
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                HandleKnownLocation();
            }
            else
            {
                // When Android says a rationale should be shown, an indefinite snackbar explains
                // why, and the permission is requested only after the user taps OK. Otherwise the
                // request is made directly. Either way the answer arrives in
                // OnRequestPermissionsResult.
                if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
                {
                    Snackbar.Make(emergencyButton, Resources.GetString(Resource.String.LocationGrantedPermissionText), Snackbar.LengthIndefinite).SetAction("OK", v => RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION)).Show();
                }
                else
                {
                    RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION);
                }
            }
        }

        /// <summary>
        /// Uses the last cached location rather than a fresh fix, reverse-geocodes it to at most
        /// one address, and looks up that country in the EmergencyNumbers.json asset. Every failure
        /// sets the button to the UnknownLocation text and leaves code as it was. Failures include
        /// no location, no address, no country name, and any thrown exception.
        /// </summary>
        private async System.Threading.Tasks.Task HandleKnownLocation()
        {
            try
            {
                Xamarin.Essentials.Location location = await Geolocation.GetLastKnownLocationAsync();

                if (location != null)
                {
                    Geocoder geocoder = new Geocoder(this);
                    // The last argument limits the geocoder to a single address, so only
                    // addresses[0] is ever read.
                    IList<Address> addresses = geocoder.GetFromLocation(location.Latitude, location.Longitude, 1);

                    if (addresses.Count > 0)
                    {
                        string countryName = addresses[0].CountryName;

                        if (!string.IsNullOrEmpty(countryName))
                        {
                            EmergencyData data = FileAccessUtils.GetEmergencyCodeFromJson(Assets, "EmergencyNumbers.json", countryName);
                            // If the country has no entry in the asset, code becomes empty. The
                            // button then shows the country name followed by " - " with nothing
                            // after it, and tapping it does nothing.
                            code = data != null ? data.dial_code : "";
                            emergencyButton.Text = countryName + " - " + code;
                        }
                        else
                        {
                            emergencyButton.Text = Resources.GetString(Resource.String.UnknownLocation);
                        }
                    }
                    else
                    {
                        emergencyButton.Text = Resources.GetString(Resource.String.UnknownLocation);
                    }
                }
                else
                {
                    emergencyButton.Text = Resources.GetString(Resource.String.UnknownLocation);
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                emergencyButton.Text = Resources.GetString(Resource.String.UnknownLocation);
            }
            catch (FeatureNotEnabledException fneEx)
            {
                emergencyButton.Text = Resources.GetString(Resource.String.UnknownLocation);
            }
            catch (PermissionException pEx)
            {
                emergencyButton.Text = Resources.GetString(Resource.String.UnknownLocation);
            }
            catch (Exception ex)
            {
                emergencyButton.Text = Resources.GetString(Resource.String.UnknownLocation);
            }
        }
    }
}
