// Placeholder until its section brings in src/Sections/Menu/SOSActivity.cs: HomeActivity names the type.
// The section removes this file and its Compile line in HealthBooking.Droid.csproj.
namespace HealthBooking.Droid.Sections.Menu
{
    public class SOSActivity : Android.Support.V7.App.AppCompatActivity { }
}
