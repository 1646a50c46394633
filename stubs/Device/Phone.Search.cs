// The device's commands for lists, maps and the search section's controls: "press LIST N ID" taps the view ID
// inside item N of a list (its "ListItem - #N" on screen; "G.C" for child C of group G); "marker N" taps marker N
// of the map on screen; "range ID LOW HIGH" drags a range slider's thumbs; "date Y M D" with no date picker open taps that
// day on the calendar on screen (Phone.SignIn.cs reads the command).
using System;
using System.Globalization;
using System.Linq;
using Android.Gms.Maps;
using ProlificInteractive.MaterialCalendarViewLib;
using Xamarin.RangeSlider;

namespace Stubs.Device
{
    public partial class Phone
    {
        void Do_press(string[] a)
        {
            var rest = (a.Length > 1 ? a[1] : "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (rest.Length < 2) throw new PhoneException("usage: press LIST N ID");
            var item = Find(Arg(a, 0)).ShownChildren.OfType<ListItem>().FirstOrDefault(i => i.Label == rest[0]) ?? throw new PhoneException("no item " + rest[0] + " in " + Arg(a, 0));
            var v = Shown(item.Item).FirstOrDefault(x => Host.IdName(x.Id) == rest[1]) ?? throw new PhoneException("no view '" + rest[1] + "' in item " + rest[0]);
            if (!v.Enabled) throw new PhoneException(rest[1] + " is disabled");
            v.PerformClick();
        }

        void Do_marker(string[] a)
        {
            var map = Touchable().OfType<MapView>().FirstOrDefault() ?? throw new PhoneException("no map on screen");
            if (!int.TryParse(Arg(a, 0), out var n) || !map.Map.ClickMarker(n)) throw new PhoneException("no marker " + Arg(a, 0));
        }

        void Do_range(string[] a)
        {
            var slider = Find<RangeSliderControl>(Arg(a, 0));
            var v = Arg(a, 1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (v.Length < 2 || !float.TryParse(v[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var low) || !float.TryParse(v[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var high))
                throw new PhoneException("usage: range ID LOW HIGH");
            slider.Drag(low, high);
        }

        void TapCalendarDay(DateTime day) =>
            (Touchable().OfType<MaterialCalendarView>().FirstOrDefault() ?? throw new PhoneException("no date picker or calendar is open")).Tap(day);
    }
}
