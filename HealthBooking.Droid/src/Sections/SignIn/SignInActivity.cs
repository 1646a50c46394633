/*
 * Signs a user in with email and password. HandleSignIn validates both fields, disables the next
 * button, hashes the password with Encryption.GenerateHash and AppUtils.PrivateKey, and first
 * tries to register the account through LoginManager.UserRegistration. If the server answers
 * AlreadyRegistered, the error callback retries with the same email and hash as a login; any other
 * failure shows an error and re-enables the button. A new registration goes to the profile photo
 * screen. A login goes to the dashboard when the active user's profile is complete, and to the
 * profile photo screen otherwise. The dashboardType from the starting intent is passed on
 * unchanged to every next screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Users;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models;
using HealthBooking.Droid.Sections.Camera;
using HealthBooking.Droid.Sections.Dashboard;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Utilities;
using Newtonsoft.Json;

namespace HealthBooking.Droid.Sections.SignIn
{
    [Activity(Label = "SignInActivity", Theme = "@style/HealthBooking.Base",
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class SignInActivity : AppCompatActivity
    {
        private LoadingDialog loading;

        private ImageButton nextButton;
        private EditText emailText;
        private EditText passwordText;

        private TextView emailErrorText;
        private TextView passwordErrorText;

        /// <summary>
        /// Read in OnCreate from the "DashboardType" extra as JSON. It is serialized back into each
        /// outgoing intent, so whatever opens this screen must supply that extra.
        /// </summary>
        private SlotType dashboardType;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_signin);

            nextButton = FindViewById<ImageButton>(Resource.Id.nextButton);
            ImageButton backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            emailText = FindViewById<EditText>(Resource.Id.emailText);
            passwordText = FindViewById<EditText>(Resource.Id.passwordText);
            emailErrorText = FindViewById<TextView>(Resource.Id.emailErrorText);
            passwordErrorText = FindViewById<TextView>(Resource.Id.passwordErrorText);
            Button forgotPasswordButton = FindViewById<Button>(Resource.Id.forgotPasswodButton);

            // Tapping either field hides both error labels, not just its own.
            emailText.Click += EmailText_Click;
            passwordText.Click += PasswordText_Click;
            nextButton.Click += NextButton_Click;
            backButton.Click += BackButton_Click;
            forgotPasswordButton.Click += ForgotPasswordButton_Click;

            // Expects the JSON string that the previous screen stored with
            // JsonConvert.SerializeObject under the same key.
            dashboardType = JsonConvert.DeserializeObject<SlotType>(Intent.GetStringExtra("DashboardType"));

            loading = new LoadingDialog();
        }

        private void ForgotPasswordButton_Click(object sender, EventArgs e)
        {
            StartActivity(typeof(ForgotPasswordActivity));
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            HandleSignIn();
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }
        private void EmailText_Click(object sender, EventArgs e)
        {
            emailErrorText.Visibility = Android.Views.ViewStates.Gone;
            passwordErrorText.Visibility = Android.Views.ViewStates.Gone;
        }
        private void PasswordText_Click(object sender, EventArgs e)
        {
            emailErrorText.Visibility = Android.Views.ViewStates.Gone;
            passwordErrorText.Visibility = Android.Views.ViewStates.Gone;
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

        private void HandleSignIn()
        {
            // Both checks always run, so an invalid email and an invalid password show their
            // labels together.
            bool allFieldsAreValid = true;

            if (!ValidateFields.MandatoryEmailIsValid(emailText.Text))
            {
                emailErrorText.Visibility = Android.Views.ViewStates.Visible;
                allFieldsAreValid = false;
            }

            if (!ValidateFields.MandatoryPasswordIsValid(passwordText.Text))
            {
                passwordErrorText.Visibility = Android.Views.ViewStates.Visible;
                allFieldsAreValid = false;
            }

            if (allFieldsAreValid)
            {
                loading.Show(SupportFragmentManager, "LoadingDialog");

                // Disabled to block a second submission while a request is pending. Each callback
                // that ends the flow enables it again; the AlreadyRegistered branch leaves it
                // disabled until the follow-up login finishes.
                nextButton.Enabled = false;

                // The password is sent only as its hash. The AlreadyRegistered fallback builds the
                // same hash from the same fields, so the login uses the credentials that
                // registration tried.
                BL.Models.Login.UserRegistrationRequest request = new BL.Models.Login.UserRegistrationRequest(emailText.Text, Encryption.GenerateHash(passwordText.Text, AppUtils.PrivateKey));
                RequestHandler<UserLoginResponse> rh = new RequestHandler<UserLoginResponse>(OnUserRegistrationSuccess, OnUserRegistrationError);

                LoginManager.UserRegistration(request, rh);
            }
        }

        /// <summary>
        /// AlreadyRegistered turns the failed registration into a login with the same email and
        /// hash. The loading dialog stays up and is dismissed by the login callbacks instead.
        /// </summary>
        private void OnUserRegistrationError(RequestError error)
        {
            //user already exists on server, lets login with the same data
            if (error.ErrorCode == ErrorCodes.AlreadyRegistered)
            {
                BL.Models.Login.LoginRequest request = new BL.Models.Login.LoginRequest(BL.Models.Login.LoginType.LoginTypeDefault, LoginTypeDetail.Normal, emailText.Text, Encryption.GenerateHash(passwordText.Text, AppUtils.PrivateKey));
                RequestHandler<UserLoginResponse> rh = new RequestHandler<UserLoginResponse>(OnUserLoginSuccess, OnUserLoginError);

                LoginManager.Login(request, rh);
            }
            else
            {
                ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), error.ErrorCode + " " + error.Message);
                nextButton.Enabled = true;
                loading?.Dismiss();
            }
        }

        private void OnUserRegistrationSuccess(UserLoginResponse response)
        {
            // Re-enabled before navigating, so the button works again if the user returns to this
            // screen.
            nextButton.Enabled = true;
            loading?.Dismiss();

            Intent i = new Intent(Application.Context, typeof(ProfilePhotoActivity));
            i.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
            StartActivity(i);
        }

        private void OnUserLoginError(RequestError error)
        {
            ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), error.ErrorCode + " " + error.Message);
            nextButton.Enabled = true;
            loading?.Dismiss();
        }

        private void OnUserLoginSuccess(UserLoginResponse response)
        {
            nextButton.Enabled = true;
            loading?.Dismiss();

            // The login result is taken from UserManager.Instance.ActiveUser rather than from the
            // response, so this depends on the login call having stored the user there.
            User user = UserManager.Instance.ActiveUser;

            if (user.IsProfileComplete())
            {
                Intent i = new Intent(Application.Context, typeof(DashboardActivity));
                i.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
                // ClearTop together with FinishAffinity finishes this activity and those below it
                // in the task, so going back from the dashboard does not return to sign-in.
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
    }
}
