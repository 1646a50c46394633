// Stand-in for Android.App.DatePickerDialog: a dialog with OK and Cancel that the device's "date Y M D"
// command answers (OK keeps the date it opened on).
using System;
using Android.Content;

namespace Android.App
{
    public partial class DatePickerDialog : AlertDialog
    {
        public DateTime Date;
        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
        {
            Date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            Title = "date " + Date.ToString("yyyy-MM-dd");
            ButtonTexts[0] = "OK"; ButtonHandlers[0] = (s, e) => callBack?.Invoke(this, new DateSetEventArgs(Date));
            ButtonTexts[1] = "Cancel";
        }

        public partial class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; }
        }
    }
}
