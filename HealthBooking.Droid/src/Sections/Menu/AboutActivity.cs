/*
 * Shows the static about layout. Its back image calls OnBackPressed, so it behaves like the system
 * back key.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace HealthBooking.Droid.Sections.Menu
{
    [Activity(Label = "AboutActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class AboutActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_about);

            var backButton = FindViewById<ImageView>(Resource.Id.BackButton);

            backButton.Click += BackButton_Click;
        }

        /// <summary>
        /// Sends the tap to OnBackPressed so that the image and the hardware key close the screen
        /// the same way.
        /// </summary>
        private void BackButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }
    }
}
