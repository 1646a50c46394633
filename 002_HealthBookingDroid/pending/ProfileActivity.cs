// Placeholder until its section brings in src/Sections/Profile/ProfileActivity.cs: HomeActivity names the type.
// The section removes this file and its Compile line in HealthBooking.Droid.csproj.
namespace HealthBooking.Droid.Sections.Profile
{
    public class ProfileActivity : Android.Support.V7.App.AppCompatActivity { }
}
