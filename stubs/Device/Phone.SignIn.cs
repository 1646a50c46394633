// The device's commands for the sign-in section's screens: "photo" answers a pending camera or gallery
// request with a blank image; "date Y M D" picks a date in the open date picker
// (with none open, it taps the day on the calendar on screen: Phone.Search.cs).
using System;
using System.Linq;
using Android.App;

namespace Stubs.Device
{
    public partial class Phone
    {
        void Do_photo(string[] a)
        {
            if (!Host.AnswerPhoto()) throw new PhoneException("no camera or gallery request is waiting");
        }

        void Do_date(string[] a)
        {
            var picker = Host.Dialogs.OfType<DatePickerDialog>().LastOrDefault();
            if (a.Length < 2 || !int.TryParse(a[0], out var y)) throw new PhoneException("usage: date Y M D");
            var md = a[1].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (md.Length < 2 || !int.TryParse(md[0], out var m) || !int.TryParse(md[1], out var d)) throw new PhoneException("usage: date Y M D");
            if (picker == null) { TapCalendarDay(new DateTime(y, m, d)); return; }
            picker.Date = new DateTime(y, m, d);
            picker.Press(0);
        }
    }
}
