using Android.App;
using Android.Content;

namespace HealthBooking.Droid.Support.UI
{
    /// <summary>
    /// A message box with one OK button that only closes it.
    /// </summary>
    public static class ErrorDialog
    {
        public static void Show(Context context, string title, string message)
        {
            new AlertDialog.Builder(context)
                .SetTitle(title)
                .SetMessage(message)
                .SetCancelable(true)
                .SetPositiveButton("OK", (sender, args) => { })
                .Show();
        }
    }
}
