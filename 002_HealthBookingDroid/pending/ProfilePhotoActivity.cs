// Placeholder until its section brings in src/Sections/Camera/ProfilePhotoActivity.cs: HomeActivity names the type.
// The section removes this file and its Compile line in HealthBooking.Droid.csproj.
namespace HealthBooking.Droid.Sections.Camera
{
    public class ProfilePhotoActivity : Android.Support.V7.App.AppCompatActivity { }
}
