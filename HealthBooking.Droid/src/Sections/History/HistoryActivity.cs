/*
 * Shows the medical history screen. It sets the title and routes the profile button's clicks to
 * OnClick through the activity's own View.IOnClickListener implementation. The back image button
 * is mapped to normal back navigation.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using HealthBooking.Droid.Support.UI;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Generic;
using HealthBooking.BL.Models.Users;
using HealthBooking.BL.Models.Users.Misc;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Droid.Sections.Profile;
using HealthBooking.Droid.Support.Adapters;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;

namespace HealthBooking.Droid.Sections.History
{
    [Activity(Label = "HistoryActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class HistoryActivity : AppCompatActivity, View.IOnClickListener
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_history);

            TextView title = FindViewById<TextView>(Resource.Id.titleText);
            title.Text = GetString(Resource.String.medicalHistory);

            Button goToProfileBtn = FindViewById<Button>(Resource.Id.goToProfileBtn);
            // Registering the activity itself as listener sends the click to OnClick below, which
            // chooses its action by view id.
            goToProfileBtn.SetOnClickListener(this);

            ImageButton back = FindViewById<ImageButton>(Resource.Id.backButton);
            back.Click += (sender, e) =>
            {
                OnBackPressed();
            };
        }

        public void OnClick(View v)
        {
            // Only goToProfileBtn is handled; a click from any other view registered here would do
            // nothing.
            switch (v.Id)
            {
                case Resource.Id.goToProfileBtn:
                    // Opens DoctorProfileActivity with no extras and no result request.
                    StartActivity(typeof(DoctorProfileActivity));
                    break;
            }
        }
    }
}
