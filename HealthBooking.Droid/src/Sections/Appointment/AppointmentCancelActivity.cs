/*
 * Confirmation screen, with a translucent theme, for cancelling a booked appointment described by
 * a "Notification" JSON extra that holds the doctor and the appointment. Yes sends a cancel
 * request through BookingManager behind a loading dialog. On success the screen finishes with Ok;
 * on error a dialog is shown and the screen stays open, so the user can try again or choose No. No
 * finishes at once with Canceled, so the launching screen can tell the two outcomes apart.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using FFImageLoading;
using Newtonsoft.Json;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Booking;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Booking;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.UI.Drawables;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;
using StringUtils = HealthBooking.Droid.Support.Utils.StringUtils;

namespace HealthBooking.Droid.Sections.Appointment
{
	[Activity(Label = "AppointmentCancelActivity"
		, Theme = "@style/Theme.AppCompat.Translucent"
        , WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class AppointmentCancelActivity : AppCompatActivity
    {
        #region UI

        private LoadingDialog loading;

        #endregion

        #region Data

        /// <summary>
        /// Set once in OnCreate; the Yes handler takes the appointment and doctor ids from it.
        /// </summary>
        private NotificationData data;

        #endregion

        #region Android LifeCycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.appointment_cancel);

            // Elements
            var image       = FindViewById<CircularImageView>(Resource.Id.imgProfileImage);
            var namaTxt     = FindViewById<TextView>(Resource.Id.txtDocName);
            var specialtyTxt = FindViewById<TextView>(Resource.Id.txtDocSpeciality);
            var idiomsTxt   = FindViewById<TextView>(Resource.Id.txtDocIdioms);
            var dayTxt      = FindViewById<TextView>(Resource.Id.txtDay);
            var hourTxt     = FindViewById<TextView>(Resource.Id.txtHour);
            var noBtn       = FindViewById<Button>(Resource.Id.btnNo);
            var yesBtn      = FindViewById<Button>(Resource.Id.btnYes);

            // Get data
            var dataStr = Intent.GetStringExtra("Notification");
            // Deserialized before any view is filled, because every label and the cancel request
            // read from it.
            data        = JsonConvert.DeserializeObject<NotificationData>(dataStr);

            // Set image
            if (!string.IsNullOrEmpty(data.Doctor.ImageURL))
            {
                var imgUrl = AppUtils.AzureStorageEndPoint_Doctor + data.Doctor.ImageURL;
                FFImageLoading.ImageService.Instance.LoadUrl(imgUrl).Into(image);
            }

            // Set texts
            namaTxt.Text        = data.Doctor.Name;
            specialtyTxt.Text   = string.IsNullOrEmpty(data.Doctor.Specialty) ? Resources.GetString(Resource.String.SpecialityNoDefined) : LangUtils.GetSpecialtyFromAppCode(data.Doctor.Specialty);
            idiomsTxt.Text      = StringUtils.GetLinkedLanguage(data.Doctor.Languages, " / ");
            // Only day-month and time are shown here, with no weekday line as on the booking
            // screen.
            dayTxt.Text         = DateUtils.FormatDateTimeDayMonth(data.Appointment.Date);
            hourTxt.Text        = DateUtils.FormatDateTimeHourMinutes(data.Appointment.Date);

            // Events
            noBtn.Click  += ButtonNo_Click;
            yesBtn.Click += ButtonYes_Click;

            loading = new LoadingDialog();
        }

        #endregion

        #region Events

        /// <summary>
        /// The request carries the appointment id, then the doctor id, and the result arrives in
        /// one of the two callbacks below.
        /// </summary>
        void ButtonYes_Click(object sender, EventArgs e)
        {
            // Show loading
            loading.Show(SupportFragmentManager, "LoadingDialog");

            // Cancel appointment
            var req = new CancelAppointmentRequest(data.Appointment.Id, data.Doctor.ID);
            var reqHandler = new RequestHandler<CancelAppointmentResponse>(OnCancelAppointmentSuccess, OnCancelAppointmentError);
            BookingManager.CancelAppointment(req, reqHandler);
        }
        void ButtonNo_Click(object sender, EventArgs e)
        {
            var resultIntent = new Intent();
            SetResult(Result.Canceled, resultIntent);
            Finish();
        }

        /// <summary>
        /// The screen stays open and no result is set; the dialog title is the error code as text.
        /// </summary>
        void OnCancelAppointmentError(RequestError error)
        {
            loading?.Dismiss();
            ErrorDialog.Show(this, error.ErrorCode.ToString(), error.Message);
        }
        /// <summary>
        /// Ok tells the launching screen that the cancellation went through.
        /// </summary>
        void OnCancelAppointmentSuccess(CancelAppointmentResponse response)
        {
            loading?.Dismiss();

            // Go back to main activity
            var resultIntent = new Intent();
            SetResult(Result.Ok, resultIntent);
            Finish();
        }

        #endregion
    }
}
