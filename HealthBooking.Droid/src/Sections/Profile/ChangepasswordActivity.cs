/*
 * Shows the change-password layout and gives behaviour only to its back image, which returns
 * through the platform back handling.
 */
namespace HealthBooking.Droid.Sections.Profile
{
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Support.V7.App;
    using Android.Views;
    using Android.Widget;
    using AndroidApp = Android.Support.V7.App.AppCompatActivity;

    [Activity(
        Label = "ChangepasswordActivity",
        Theme = "@style/HealthBooking.Base",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
    public class ChangepasswordActivity : AndroidApp
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.activity_changepassword);
            var btnback = FindViewById<ImageView>(Resource.Id.id_btn_back);
            btnback.Click += (object sender, System.EventArgs e) =>
            {
                // OnBackPressed finishes this activity the same way as the system back key, so the
                // user goes back to the screen that started it.
                this.OnBackPressed();
            };
        }
    }
}
