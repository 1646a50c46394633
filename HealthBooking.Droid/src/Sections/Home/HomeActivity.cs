/*
 * Runs the home screen. On creation it wires the tiles, drawer links and menu button, asks for
 * fine location permission, and requests the active banner; the banner callbacks then show either
 * the banner or the plain logo. The find-a-doctor and doctor-at-home tiles share one flow: each
 * records the chosen SlotType, then either refreshes a stored user's session through QuickLogin or
 * goes straight to the dashboard as a guest. OnLoginSuccess and OnLoginError finish that flow by
 * reading the SlotType field the tile set. While the waiting flag is raised, every click handler
 * except the drawer toggle returns early.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Android.Support.V7.App;
using FFImageLoading;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Login;
using HealthBooking.DAL;
using HealthBooking.DAL.Models;
using HealthBooking.DAL.Models.Banners;
using HealthBooking.Droid.Sections.Camera;
using HealthBooking.Droid.Sections.Dashboard;
using HealthBooking.Droid.Sections.Map;
using HealthBooking.Droid.Sections.Menu;
using HealthBooking.Droid.Sections.Profile;
using HealthBooking.Droid.Sections.SignIn;
using HealthBooking.Droid.Sections.FindService;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using Newtonsoft.Json;

namespace HealthBooking.Droid.Sections.Home
{
    [Activity(Label = "HomeActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class HomeActivity : AppCompatActivity, View.IOnClickListener
    {
        /// <summary>
        /// Set just before a dashboard is opened; SlotType.ALL stands for the find-a-doctor path,
        /// DoctorAtHome for the home-visit path, and it travels as a JSON extra named
        /// "DashboardType".
        /// </summary>
        SlotType dashboardType;

        DrawerLayout drawerLayout;
        LoadingDialog loading;

        /// <summary>
        /// The one permission that both the startup request and the doctor-at-home check test. The
        /// request itself asks for LocationUtils.PermissionsLocation, and the result handler looks
        /// only at the first grant result.
        /// </summary>
        const string permission = Android.Manifest.Permission.AccessFineLocation;

        ImageView mainLogoImage;
        ImageView secondaryLogoImage;
        RelativeLayout bannerView;
        ImageView imgBanner;
        TextView txtBannerTitle;
        TextView txtBannerSubtitle;
        TextView txtBannerText;

        /// <summary>
        /// Raised when a dashboard tile starts its flow. It is lowered only by OnLoginError or by
        /// the incomplete-profile branch of OnLoginSuccess; the other branches end with
        /// FinishAffinity and leave it raised. While it is true, the tile and drawer-link handlers
        /// return at once, so a second tap cannot start another login or screen.
        /// </summary>
        bool waiting = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_home);

            var warningView = FindViewById<RelativeLayout>(Resource.Id.RelativeWarning);
            var findADoctorView = FindViewById<RelativeLayout>(Resource.Id.RelativeFindDoctor);
            var doctorAtHomeView = FindViewById<RelativeLayout>(Resource.Id.RelativeDoctorAtHome);
            var serviceView = FindViewById<RelativeLayout>(Resource.Id.RelativeService);

            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

            mainLogoImage = FindViewById<ImageView>(Resource.Id.imgLogoHome);
            secondaryLogoImage = FindViewById<ImageView>(Resource.Id.imgLogoHome2);
            bannerView = FindViewById<RelativeLayout>(Resource.Id.contBanner);
            imgBanner = FindViewById<ImageView>(Resource.Id.imgBanner);
            txtBannerTitle = FindViewById<TextView>(Resource.Id.txtBannerTitle);
            txtBannerSubtitle = FindViewById<TextView>(Resource.Id.txtBannerSubtitle);
            txtBannerText = FindViewById<TextView>(Resource.Id.txtBannerText);

            var sosButton = FindViewById<TextView>(Resource.Id.txtSOS);
            var accountButton = FindViewById<TextView>(Resource.Id.txtAccount);
            var disclaimerButton = FindViewById<TextView>(Resource.Id.txtDisclaimer);
            var contactButton = FindViewById<TextView>(Resource.Id.txtContact);
            var aboutButton = FindViewById<TextView>(Resource.Id.txtAbout);
            var policyButton = FindViewById<TextView>(Resource.Id.txtPolicy);
            var versionLabel = FindViewById<TextView>(Resource.Id.lbl_version);
            var menuButton = FindViewById<ImageButton>(Resource.Id.MenuButton);

            warningView.Click += RelativeLayoutWarning_Click;
            findADoctorView.Click += RelativeLayoutFindADoctor_Click;
            doctorAtHomeView.Click += RelativeLayoutDoctorAtHome_Click;
            serviceView.Click += RelativeLayoutService_Click;
            menuButton.Click += ImageButton_Click;

            sosButton.SetOnClickListener(this);
            accountButton.SetOnClickListener(this);
            disclaimerButton.SetOnClickListener(this);
            contactButton.SetOnClickListener(this);
            aboutButton.SetOnClickListener(this);
            policyButton.SetOnClickListener(this);

            // Shows the version string resource, then a space, then the installed app version
            // string from Xamarin.Essentials.
            versionLabel.Text = Resources.GetString(Resource.String.version) + " " + Xamarin.Essentials.AppInfo.VersionString;

            // Both dashboard tiles reuse this one dialog instance. It is shown before QuickLogin
            // and dismissed by either login callback.
            loading = new LoadingDialog();

            // Runs on every creation. If the permission is already granted it returns without any
            // prompt.
            GetLocationPermission();

            var requestHandler = new RequestHandler<ActiveBannerResponse>(OnGetBannerSuccess, OnGetBannerError);
            // The request is asynchronous. Until a callback runs, the layout's initial visibility
            // of the logo and banner stays; the callbacks then decide which one is shown.
            BannerManager.GetActiveBanner(requestHandler);
        }

        void OnGetBannerError(DAL.Base.RequestError error)
        {
            // On failure the screen falls back to the main logo and hides the banner and the
            // secondary logo, the same state as a success with no banner.
            mainLogoImage.Visibility = ViewStates.Visible;
            secondaryLogoImage.Visibility = ViewStates.Gone;
            bannerView.Visibility = ViewStates.Gone;
            System.Console.WriteLine("Could not get banner");
        }

        void OnGetBannerSuccess(ActiveBannerResponse response)
        {
            // A null BannerDetails means there is no active banner, and the else branch below
            // handles it.
            var banner = response.BannerDetails;

            if (banner != null)
            {
                mainLogoImage.Visibility = ViewStates.Gone;
                secondaryLogoImage.Visibility = ViewStates.Visible;
                bannerView.Visibility = ViewStates.Visible;

                // The image is optional. With no path, the banner shows its texts only and
                // imgBanner is left untouched. The URL is the banners endpoint with the image path
                // appended as is.
                if (!string.IsNullOrEmpty(banner.ImagePath))
                {
                    var bannerImageUrl = AppUtils.AzureStorageEndPoint_Banners + banner.ImagePath;
                    ImageService.Instance.LoadUrl(bannerImageUrl).Into(imgBanner);
                }

                // "pt" picks the unsuffixed fields, while "en" and every other code pick the EN
                // fields; for example, a code of "es" shows the EN texts.
                switch (LangUtils.GetLanguageCode())
                {
                    case "en":
                        txtBannerTitle.Text = banner.TitleEN;
                        txtBannerSubtitle.Text = banner.SubtitleEN;
                        txtBannerText.Text = banner.TextEN;
                        break;
                    case "pt":
                        txtBannerTitle.Text = banner.Title;
                        txtBannerSubtitle.Text = banner.Subtitle;
                        txtBannerText.Text = banner.Text;
                        break;
                    default:
                        txtBannerTitle.Text = banner.TitleEN;
                        txtBannerSubtitle.Text = banner.SubtitleEN;
                        txtBannerText.Text = banner.TextEN;
                        break;
                }
            }
            else
            {
                mainLogoImage.Visibility = ViewStates.Visible;
                secondaryLogoImage.Visibility = ViewStates.Gone;
                bannerView.Visibility = ViewStates.Gone;
                System.Console.WriteLine("Banner is null");
            }
        }
        void GetLocationPermission()
        {
            if (CheckSelfPermission(permission) == Android.Content.PM.Permission.Granted)
            {
                return;
            }

            // This is true after an earlier refusal. The user then sees an indefinite Snackbar,
            // and the request is made only when they tap OK.
            if (ShouldShowRequestPermissionRationale(permission))
            {
                Snackbar.Make(drawerLayout, Resources.GetString(Resource.String.permission_location_request), Snackbar.LengthIndefinite)
                        .SetAction("OK", v => RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION))
                        .Show();
            }
            else
            {
                // Finally request permissions with the list of permissions and Id
                RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode,
                                                        string[] permissions,
                                                        [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Results for other request codes are ignored here.
            if (requestCode == AppCodes.REQUEST_LOCATION)
            {
                // Received permission result for location permission.
                if (grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    // Granted shows a short confirmation. A refusal opens an error dialog with the
                    // rationale text, and nothing here asks again.
                    Snackbar.Make(drawerLayout, Resources.GetString(Resource.String.permission_location_available), Snackbar.LengthShort).Show();
                }
                else
                {
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.permission_location_rationale), Resources.GetString(Resource.String.permission_location_request));
                }
            }
        }

        void RelativeLayoutWarning_Click(object sender, EventArgs e)
        {
            if (waiting == true)
            {
                return;
            }

            // Opens the map with no login check; only the waiting flag can block it.
            StartActivity(typeof(MapActivity));
        }

        void RelativeLayoutFindADoctor_Click(object sender, EventArgs e)
        {
            if (waiting == true)
            {
                return;
            }

            waiting = true;

            // A stored user is logged in again with the saved email, password and security token
            // before the dashboard opens. Without a stored user, the dashboard opens directly as a
            // guest.
            if (UserManager.Instance.HasActiveUser)
            {
                var user = UserManager.Instance.ActiveUser;
                loading.Show(SupportFragmentManager, "LoadingDialog");

                // Must be set before QuickLogin, because OnLoginSuccess reads this field rather
                // than a value passed with the request.
                dashboardType = SlotType.ALL;

                var request = new QuickLoginRequest(user.Email, user.Password, user.SecurityToken);
                var requestHandler = new RequestHandler<UserLoginResponse>(OnLoginSuccess, OnLoginError);

                LoginManager.QuickLogin(request, requestHandler);
            }
            else
            {
                dashboardType = SlotType.ALL;

                var intent = new Intent(Application.Context, typeof(DashboardActivity));
                // The SlotType is serialized to JSON, so the dashboard reads it back from a string
                // extra.
                intent.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
                // ClearTop together with FinishAffinity closes this screen and the rest of its
                // task, so pressing back from the dashboard does not return here. waiting stays
                // raised because the activity is ending.
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
                FinishAffinity();
            }
        }

        void OnLoginError(DAL.Base.RequestError error)
        {
            loading?.Dismiss();

            waiting = false;
            // Dropping the stored user makes the next tile tap take the guest path instead of
            // retrying the failed login.
            UserManager.Instance.RemoveActiveUser();

            ErrorDialog.Show(this, Resources.GetString(Resource.String.error), Resources.GetString(Resource.String.login_refresh_error));
        }

        void OnLoginSuccess(UserLoginResponse response)
        {
            loading?.Dismiss();

            // Profile completeness is read from the UserManager's active user, not from the
            // response object.
            var user = UserManager.Instance.ActiveUser;

            // A complete profile goes to the dashboard and closes this screen. An incomplete one
            // opens ProfilePhotoActivity on top with the same DashboardType extra and lowers
            // waiting, so the home screen works again when the user comes back.
            if (user.IsProfileComplete())
            {
                var intent = new Intent(Application.Context, typeof(DashboardActivity));
                intent.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
                FinishAffinity();

            }
            else
            {
                var intent = new Intent(Application.Context, typeof(ProfilePhotoActivity));
                intent.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
                StartActivity(intent);

                waiting = false;
            }
        }

        void RelativeLayoutDoctorAtHome_Click(object sender, EventArgs e)
        {
            if (waiting == true)
            {
                return;
            }
            // Doctor at home needs fine location. Without it the handler shows an error and
            // returns before waiting or dashboardType change, so the tap can be retried after
            // granting.
            if (CheckSelfPermission(permission) != Android.Content.PM.Permission.Granted)
            {
                ErrorDialog.Show(this, Resources.GetString(Resource.String.permission_location_required), Resources.GetString(Resource.String.error));
                return;
            }
            waiting = true;

            if (UserManager.Instance.HasActiveUser)
            {
                var user = UserManager.Instance.ActiveUser;
                loading.Show(SupportFragmentManager, "LoadingDialog");

                dashboardType = SlotType.DoctorAtHome;

                var request = new QuickLoginRequest(user.Email, user.Password, user.SecurityToken);
                var requestHandler = new RequestHandler<UserLoginResponse>(OnLoginSuccess, OnLoginError);

                LoginManager.QuickLogin(request, requestHandler);
            }
            else
            {
                dashboardType = SlotType.DoctorAtHome;

                var intent = new Intent(Application.Context, typeof(DashboardActivity));
                intent.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
                FinishAffinity();
            }
        }

        void RelativeLayoutService_Click(object sender, EventArgs e)
        {
            if (waiting == true)
            {
                return;
            }

            // Like the warning tile, this opens its screen for guests and signed-in users alike.
            StartActivity(typeof(FindSeviceActivity));
        }


        /// <summary>
        /// The open-state check, the open and the close calls all use End.
        /// </summary>
        void ImageButton_Click(object sender, EventArgs e)
        {
            // Check if Drawer is opened or not
            if (drawerLayout.IsDrawerOpen(Android.Support.V4.View.GravityCompat.End))
            {
                // Close drawer if drawer is Open
                drawerLayout.CloseDrawer(Android.Support.V4.View.GravityCompat.End);
            }
            else
            {
                // Otherwise Open Drawer
                drawerLayout.OpenDrawer(Android.Support.V4.View.GravityCompat.End);
            }
        }

        /// <summary>
        /// Handles the six drawer links registered in OnCreate. Any other id matches no case and
        /// does nothing.
        /// </summary>
        public void OnClick(View v)
        {
            if (waiting == true)
            {
                return;
            }

            switch (v.Id)
            {
                case Resource.Id.txtSOS:
                    StartActivity(typeof(SOSActivity));
                    break;
                case Resource.Id.txtAccount:
                    // Account is the only link that needs a signed-in user. Without one,
                    // HandleSignedInUser has already opened sign-in, so ProfileActivity must not
                    // also start.
                    if (!HandleSignedInUser())
                    {
                        return;
                    }
                    StartActivity(typeof(ProfileActivity));
                    break;
                case Resource.Id.txtDisclaimer:
                    StartActivity(typeof(DisclaimerActivity));
                    break;
                case Resource.Id.txtContact:
                    StartActivity(typeof(ContactActivity));
                    break;
                case Resource.Id.txtAbout:
                    StartActivity(typeof(AboutActivity));
                    break;
                case Resource.Id.txtPolicy:
                    StartActivity(typeof(PrivacyActivity));
                    break;
            }
        }

        /// <summary>
        /// Returns true when a user is stored. Otherwise it starts SignInHomeActivity, does not
        /// finish this screen, and returns false. The DashboardType extra then carries whatever the
        /// last tile set, or the enum's default value if no tile has been tapped since creation.
        /// </summary>
        bool HandleSignedInUser()
        {
            if (!UserManager.Instance.HasActiveUser)
            {
                var intent = new Intent(Application.Context, typeof(SignInHomeActivity));
                intent.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);

                return false;
            }

            return true;
        }
    }
}
