/*
 * Shows the active user's profile read-only and offers edit and logout. LoadUserInfo runs in
 * OnCreate and again in OnRestart, so returning from EditProfileActivity shows saved changes. It
 * first loads the photo, from local storage or by download, then fills the text fields from
 * UserManager.Instance.ActiveUser. Logout clears the Facebook session, the stored photo and the
 * active user, then returns to HomeActivity.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using HealthBooking.BL;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Generic;
using HealthBooking.BL.Models.Profile;
using HealthBooking.BL.Models.Users;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.UI.Drawables;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using StringUtils = HealthBooking.Droid.Support.Utils.StringUtils;
using Plugin.FacebookClient;
using Activity = Android.App.Activity;

namespace HealthBooking.Droid.Sections.Profile
{
    [Activity(Label = "ProfileActivity", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/HealthBooking.Base", WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ProfileActivity : AppCompatActivity, GoogleApiClient.IOnConnectionFailedListener
    {
        /// <summary>
        /// Shown only while the profile photo is downloaded, and dismissed by either download
        /// callback.
        /// </summary>
        LoadingDialog loading;
        private CircularImageView userImage;
        private TextView nameTextView, countryTextView, ageTextView, languageTextView;
        private TextView emailTextView, phonenumberTextView, nifTextView;

        protected async override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_profile);

            var titleText = FindViewById<TextView>(Resource.Id.titleText);
            var backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            var editButton = FindViewById<ImageView>(Resource.Id.actionEdit);
            var logoutButton = FindViewById<Button>(Resource.Id.logoutButton);
            userImage = FindViewById<CircularImageView>(Resource.Id.imageUser);
            nameTextView = FindViewById<TextView>(Resource.Id.nameTextView);
            countryTextView = FindViewById<TextView>(Resource.Id.countryTextView);
            ageTextView = FindViewById<TextView>(Resource.Id.ageTextView);
            emailTextView = FindViewById<TextView>(Resource.Id.emailTextView);
            languageTextView = FindViewById<TextView>(Resource.Id.languageTextView);
            phonenumberTextView = FindViewById<TextView>(Resource.Id.phonenumberTextView);
            nifTextView = FindViewById<TextView>(Resource.Id.nifTextView);

            //Click functions
            backButton.Click += BackButton_Click;
            editButton.Click += EditButton_Click;
            logoutButton.Click += LogoutButton_Click;

            titleText.Text = GetString(Resource.String.title_profile);

            //STEP1: getting data
            loading = new LoadingDialog();
            await LoadUserInfo();
        }

        /// <summary>
        /// Runs when the activity returns after being stopped, for example after
        /// EditProfileActivity finishes, so the text and photo reflect the reloaded active user.
        /// </summary>
        protected async override void OnRestart()
        {
            base.OnRestart();
            await LoadUserInfo();
        }

        private void LogoutButton_Click(object sender, EventArgs e)
        {
            CrossFacebookClient.Current.Logout();

            // Deleting the local photo matters because LoadUserImage skips the download whenever a
            // stored photo exists, so the next user would otherwise see this one.
            ImageUtils.DeleteProfileImage();
            UserManager.Instance.RemoveActiveUser();

            Intent intent = new Intent(Android.App.Application.Context, typeof(Sections.Home.HomeActivity));
            // Home is reopened on top of the task with ClearTop, and FinishAffinity closes this
            // task's screens, so back never returns here, whether or not a Home was below.
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            FinishAffinity();
        }

        private void EditButton_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(EditProfileActivity));
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }
        private async Task LoadUserInfo()
        {
            User user = UserManager.Instance.ActiveUser;

            // STEP2: filling image, if there is any
            await LoadUserImage();
            // The dial code for the stored country, plus a space, is prepended to the phone
            // number.
            var phonePrefix = FileAccessUtils.GetDialCodeFromJson(Assets, "CountryCodes.json", user.Country) + " ";

            // STEP3: filling user info

            nameTextView.Text = user.Name;
            countryTextView.Text = user.Country;
            // The birthday is stored as ticks; it is turned into an age string after the localized
            // label.
            ageTextView.Text = Resources.GetString(Resource.String.age_x) + " " + DateUtils.GetAgeFromDateTime(new DateTime(user.Birthday));
            emailTextView.Text = user.Email;
            phonenumberTextView.Text = phonePrefix + user.Phonenumber;
            // With no NIF the line is left empty; otherwise it reads as the label, ": ", and the
            // value.
            nifTextView.Text = String.IsNullOrEmpty(user.NIF) ? "" : Resources.GetString(Resource.String.hint_nif) + ": " + user.NIF;
            // Languages are joined with " | " here, while the edit screen uses a space.
            languageTextView.Text = user.Languages.Length == 0 ? Resources.GetString(Resource.String.title_no_languages) : StringUtils.GetLinkedLanguage(user.Languages, " | ");
        }

        private async Task LoadUserImage()
        {
            User currentUser = UserManager.Instance.ActiveUser;

            if (!string.IsNullOrEmpty(currentUser.Image))
            {

                // Same logic as the edit screen: the stored photo is used when present, and a
                // download happens only when it is missing.
                if (!ImageUtils.UserProfilePhotoExists())
                {
                    loading.Show(SupportFragmentManager, "LoadingDialog");

                    var profilePhotoRequest = new ImageDownloadRequest(currentUser.Id);
                    var onUserImageSuccess = new OnResponseSuccessfulDelegate<ImageDownloadResponse>(HandleOnResponseSuccessfulDelegate);
                    var onUserImageError = new OnResponseErrorDelegate(OnGetUserProfileError);
                    var requestHandler = new RequestHandler<ImageDownloadResponse>(onUserImageSuccess, onUserImageError);

                    await UserManager.GetProfilePhoto(new ImageUtils(), profilePhotoRequest, requestHandler);
                }
                else
                {
                    Android.Graphics.Bitmap userImageBitmap = ImageUtils.GetStoredUserProfilePhoto();
                    if (userImageBitmap != null)
                        userImage.SetImageBitmap(userImageBitmap);
                }
            }
        }
        /// <summary>
        /// Ignores the response and shows the locally stored photo, then closes the loading dialog.
        /// </summary>
        private void HandleOnResponseSuccessfulDelegate(ImageDownloadResponse response)
        {
            Android.Graphics.Bitmap userImageBitmap = ImageUtils.GetStoredUserProfilePhoto();
            if (userImageBitmap != null)
            {
                userImage.SetImageBitmap(userImageBitmap);
            }
            loading?.Dismiss();
        }

        private void OnGetUserProfileError(RequestError error)
        {
            ErrorDialog.Show(this, Resources.GetString(Resource.String.error_title), error.ErrorCode + " " + error.Message);
            loading?.Dismiss();
        }

        /// <summary>
        /// Callback for GoogleApiClient connection failures; it only shows the failure message in
        /// an error dialog.
        /// </summary>
        public void OnConnectionFailed(ConnectionResult result)
        {
            ErrorDialog.Show(this, Resources.GetString(Resource.String.error_title), result.ErrorMessage);
        }
    }
}
