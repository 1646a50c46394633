// Placeholder until its section brings in src/Sections/Dashboard/DashboardActivity.cs: HomeActivity names the type.
// The section removes this file and its Compile line in HealthBooking.Droid.csproj.
namespace HealthBooking.Droid.Sections.Dashboard
{
    public class DashboardActivity : Android.Support.V7.App.AppCompatActivity { }
}
