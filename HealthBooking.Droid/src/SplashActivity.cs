using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using HealthBooking.DAL;
using HealthBooking.Droid.Sections.Home;
using HealthBooking.Droid.Support.Utils;
using SQLite;

namespace HealthBooking.Droid
{
    /// <summary>
    /// The launcher: opens the local database and starts Home, the task's root screen.
    /// </summary>
    [Activity(Label = "HealthBooking", MainLauncher = true, NoHistory = true, Theme = "@style/HealthBooking.Base", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            // The User, UserLanguage, UserFavorite and Doctor tables live in this file.
            StorageManager.Instance.Init(new SQLiteConnection(FileAccessUtils.GetLocalFilePath("HealthBooking.db3")));

            StartActivity(new Intent(this, typeof(HomeActivity)));
            Finish();
        }
    }
}
