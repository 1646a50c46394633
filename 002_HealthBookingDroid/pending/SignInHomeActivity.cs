// Placeholder until its section brings in src/Sections/SignIn/SignInHomeActivity.cs: HomeActivity names the type.
// The section removes this file and its Compile line in HealthBooking.Droid.csproj.
namespace HealthBooking.Droid.Sections.SignIn
{
    public class SignInHomeActivity : Android.Support.V7.App.AppCompatActivity { }
}
