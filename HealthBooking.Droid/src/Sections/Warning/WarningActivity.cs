/*
 * Shows a health alert in two forms. FragmentWarningChild renders a summary card from an AlertData
 * object, and its Read button opens WarningActivity, which renders the same alert in full with its
 * details text. The alert travels between them as JSON, stored in the fragment's arguments and
 * passed as the AlertData intent extra, so each side works on its own deserialized copy.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Support.Utils;
using Newtonsoft.Json;

namespace HealthBooking.Droid.Sections.Warning
{
    [Activity(Label = "WarningActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class WarningActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.WarningLayout);

            ImageButton btnWarningback = FindViewById<ImageButton>(Resource.Id.btnWarningback);
            TextView txtLevel = this.FindViewById<TextView>(Resource.Id.txtLevel);
            TextView txtAdvice = this.FindViewById<TextView>(Resource.Id.txtAdvice);
            TextView txtTitle = this.FindViewById<TextView>(Resource.Id.txtTitle);
            TextView txtDate = this.FindViewById<TextView>(Resource.Id.txtDate);
            View view_Color = this.FindViewById(Resource.Id.view_Color);
            TextView txtDetails = this.FindViewById<TextView>(Resource.Id.txtDetails);

            // The extra must hold AlertData JSON. ReadOption_Click below is the sender shown here.
            AlertData data = JsonConvert.DeserializeObject<AlertData>(Intent.GetStringExtra("AlertData"));

            // Level and advice fall back to fixed texts when empty, as in the child fragment.
            txtLevel.Text = string.IsNullOrEmpty(data.Level) ? "Alert Level 2" : data.Level;
            txtAdvice.Text = string.IsNullOrEmpty(data.Advice) ? "Practice Enhanced Precautions" : data.Advice;
            view_Color.SetBackgroundColor(data.Color);
            txtTitle.Text = data.Title.ToUpper();
            txtDate.Text = data.Date;
            // Details appear only on this full screen; the child card has no details field.
            txtDetails.Text = data.Details;

            btnWarningback.Click += BtnWarningback_Click;
        }

        private void BtnWarningback_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }
    }

    public class FragmentWarningChild : Android.Support.V4.App.Fragment
    {
        private AlertData data;

        /// <summary>
        /// The alert is also saved in the arguments, so a fragment re-created by the system
        /// through the empty constructor reads it back in OnCreate.
        /// </summary>
        public FragmentWarningChild(AlertData data)
        {
            this.data = data;
            Arguments = new Bundle();
            Arguments.PutString("AlertData", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// Used when the system re-creates the fragment. In that case data is filled only in
        /// OnCreate, from Arguments.
        /// </summary>
        public FragmentWarningChild()
        {
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // This runs for both constructors, so data is replaced by the copy read back from
            // Arguments even when one was passed in.
            data = JsonConvert.DeserializeObject<AlertData>(Arguments.GetString("AlertData"));
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                                          Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            var view = inflater.Inflate(Resource.Layout.WarningChildLayout, container, false);

            Button btnRead = (Button)view.FindViewById(Resource.Id.btnRead);
            TextView txtLevel = (TextView)view.FindViewById(Resource.Id.txtLevel);
            TextView txtAdvice = (TextView)view.FindViewById(Resource.Id.txtAdvice);
            TextView txtTitle = (TextView)view.FindViewById(Resource.Id.txtTitle);
            TextView txtDate = (TextView)view.FindViewById(Resource.Id.txtDate);
            View view_Color = view.FindViewById(Resource.Id.view_Color);

            txtLevel.Text = string.IsNullOrEmpty(data.Level) ? "Alert Level 2" : data.Level;
            txtAdvice.Text = string.IsNullOrEmpty(data.Advice) ? "Practice Enhanced Precautions" : data.Advice;
            view_Color.SetBackgroundColor(data.Color);
            // The title is shown in upper case, the same as in WarningActivity.
            txtTitle.Text = data.Title.ToUpper();
            txtDate.Text = data.Date;

            btnRead.Click += ReadOption_Click;

            return view;
        }

        void ReadOption_Click(object sender, EventArgs e)
        {
            // The fragment's copy of the alert is serialized again so WarningActivity can read it
            // from the AlertData extra.
            Android.Content.Intent intent = new Android.Content.Intent(this.Context, typeof(WarningActivity));
            intent.PutExtra("AlertData", JsonConvert.SerializeObject(data));

            // The activity is started through the host activity, so the full view opens on top of
            // it.
            Activity.StartActivity(intent);
        }
    }
}
