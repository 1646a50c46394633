// Placeholder until its section brings in src/Sections/FindService/FindSeviceActivity.cs: HomeActivity names the type.
// The section removes this file and its Compile line in HealthBooking.Droid.csproj.
namespace HealthBooking.Droid.Sections.FindService
{
    public class FindSeviceActivity : Android.Support.V7.App.AppCompatActivity { }
}
