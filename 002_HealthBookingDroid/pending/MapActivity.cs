// Placeholder until its section brings in src/Sections/Map/MapActivity.cs: HomeActivity names the type.
// The section removes this file and its Compile line in HealthBooking.Droid.csproj.
namespace HealthBooking.Droid.Sections.Map
{
    public class MapActivity : Android.Support.V7.App.AppCompatActivity { }
}
