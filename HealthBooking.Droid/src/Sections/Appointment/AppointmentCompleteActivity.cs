/*
 * Success screen after a booking: Continue and the back button both finish it with Ok, which is
 * the result AppointmentActivity waits for under REQUEST_CONFIRMED_BOOKING before closing itself.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using HealthBooking.Droid.Support.UI;
using Newtonsoft.Json;

namespace HealthBooking.Droid.Sections.Appointment
{
	[Activity(Label = "AppointmentCompleteActivity"
		, Theme = "@style/HealthBooking.Base"
		, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
		, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
	public class AppointmentCompleteActivity : AppCompatActivity
    {
        #region Android LifeCycle

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.appointment_complete);

            // Elements
            var continueBtn = FindViewById<Button>(Resource.Id.btnContinue);

            // Events
            continueBtn.Click += ButtonContinue_Click;
        }

        #endregion

        #region Events

        void ButtonContinue_Click(object sender, EventArgs e)
        {
            Continue();
        }

        /// <summary>
        /// Replaces Android's default back behaviour, which would finish with Canceled and leave
        /// AppointmentActivity open.
        /// </summary>
        public override void OnBackPressed()
        {
            Continue();
        }

        void Continue()
        {
            // Go back to main activity
            var resultIntent = new Intent();
            // AppointmentActivity finishes itself only on Ok for REQUEST_CONFIRMED_BOOKING.
            SetResult(Result.Ok, resultIntent);
            Finish();
        }

        #endregion
    }
}
