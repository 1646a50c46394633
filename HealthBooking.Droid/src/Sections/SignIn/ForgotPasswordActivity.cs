/*
 * Lets a user request a password reset by email. OnCreate binds the layout views and click
 * handlers, and the reset button runs RequestPasswordReset. That method checks the email field
 * and, only when it is valid, shows the loading dialog and hands a ResetPasswordRequest to
 * UserManager.ResetPassword along with a success and an error callback. Both callbacks dismiss the
 * same loading dialog. The error callback then shows an error dialog, and the success callback
 * shows a snackbar whose OK action goes back.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Widget;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Users;
using Android.Views;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Utilities;

namespace HealthBooking.Droid.Sections.SignIn
{
    [Activity(Label = "ForgotPasswordActivity", Theme = "@style/HealthBooking.Base",
     ScreenOrientation = ScreenOrientation.Portrait,
     WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class ForgotPasswordActivity : AppCompatActivity
    {
        /// <summary>
        /// Created once in OnCreate and reused for every request. It is shown before the reset call
        /// and dismissed in whichever callback runs.
        /// </summary>
        private LoadingDialog loading;

        private RelativeLayout parentView;
        private EditText emailText;
        private TextView emailErrorText;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_forgot_password);

            parentView = FindViewById<RelativeLayout>(Resource.Id.parentView);
            ImageButton backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            emailText = FindViewById<EditText>(Resource.Id.emailText);
            emailErrorText = FindViewById<TextView>(Resource.Id.emailErrorText);
            Button resetPasswordButton = FindViewById<Button>(Resource.Id.resetPasswordButton);

            // Tapping the email field hides the validation error again, so the error is only
            // visible until the user goes back to the input.
            emailText.Click += EmailText_Click;
            backButton.Click += BackButton_Click;
            resetPasswordButton.Click += ResetButton_Click;

            loading = new LoadingDialog();
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        private void EmailText_Click(object sender, EventArgs e)
        {
            emailErrorText.Visibility = Android.Views.ViewStates.Gone;
        }

        private void ResetButton_Click(object sender, EventArgs e)
        {

            RequestPasswordReset();
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

        private void RequestPasswordReset()
        {
            // The flag collects the result of every field check before anything is sent. With a
            // single field it simply mirrors the email check.
            bool allFieldsAreValid = true;

            if (!ValidateFields.MandatoryEmailIsValid(emailText.Text))
            {
                emailErrorText.Visibility = Android.Views.ViewStates.Visible;
                allFieldsAreValid = false;
            }

            if (allFieldsAreValid)
            {

                // Shown before the request is handed off. Neither callback hides it until the
                // server answers.
                loading.Show(SupportFragmentManager, "LoadingDialog");

                ResetPasswordRequest request = new ResetPasswordRequest(emailText.Text);
                RequestHandler<ResetPasswordResponse> rh = new RequestHandler<ResetPasswordResponse>(OnResetPasswordSuccess, OnResetPasswordError);

                UserManager.ResetPassword(request, rh);
            }
        }

        private void OnResetPasswordError(RequestError error)
        {
            loading?.Dismiss();
            // The message is the error code, a space, and the server's message text.
            ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), error.ErrorCode + " " + error.Message);
        }

        private void OnResetPasswordSuccess(ResetPasswordResponse response)
        {
            loading?.Dismiss();

            // The snackbar is anchored to parentView and disappears by itself after the long
            // duration. Only pressing its OK action leaves this screen.
            Snackbar snackBarMessage = Snackbar.Make(parentView, Resources.GetString(Resource.String.SendEmailInstructionsCompleted), Snackbar.LengthLong);
            snackBarMessage
                .SetAction(Resources.GetString(Resource.String.Ok), v =>
                {
                    OnBackPressed();
                });
            snackBarMessage.Show();                     
        }
    }
}
