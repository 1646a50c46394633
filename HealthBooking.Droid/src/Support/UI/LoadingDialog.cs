using Android.OS;
using Android.Support.V4.App;
using Android.Views;

namespace HealthBooking.Droid.Support.UI
{
    /// <summary>
    /// A spinner over the screen while a request is in flight; the user cannot dismiss it.
    /// </summary>
    public class LoadingDialog : DialogFragment
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Cancelable = false;
            return inflater.Inflate(Resource.Layout.loading, container, false);
        }
    }
}
