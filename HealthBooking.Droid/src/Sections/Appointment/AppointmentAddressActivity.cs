/*
 * Shows an editable name and address pre-filled from the launching intent's "name" and "address"
 * extras, and hands the edited text back to the caller. Confirm returns Result.Ok with both
 * extras, while Back returns Result.Canceled with an empty intent.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using System.Net.Http;

namespace HealthBooking.Droid.Sections.Appointment
{
    [Activity(Label = "AppointmentAddressActivity", Theme = "@style/Theme.AppCompat.Translucent", WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class AppointmentAddressActivity : Activity
    {
        private string name;
        private string address;
        private EditText edtName, edtAddress;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            #region Shared

            SetContentView(Resource.Layout.AppointmentAddress);

            edtName = FindViewById<EditText>(Resource.Id.edtName);
            edtAddress = FindViewById<EditText>(Resource.Id.edtAddress);
            Button btnConfirm = FindViewById<Button>(Resource.Id.btnConfirm);

            name = Intent.GetStringExtra("name");
            address = Intent.GetStringExtra("address");
            edtName.Text = name;
            edtAddress.Text = address;

            btnConfirm.Click += ButtonContinue_Click;

            #endregion
        }

        private void ButtonContinue_Click(object sender, System.EventArgs e)
        {
            // The fields are read at click time, so the user's edits are returned rather than the
            // original extras.
            name = edtName.Text;
            address = edtAddress.Text;

            var result = new Intent();
            result.PutExtra("name", name);
            result.PutExtra("address", address);
            SetResult(Result.Ok, result);

            Finish();
        }

        public override void OnBackPressed()
        {
            var result = new Intent();
            // HomeAppointmentActivity acts only on Result.Ok, so a cancel leaves its address text
            // unchanged and the booking chain stops here.
            SetResult(Result.Canceled, result);

            Finish();
        }
    }
}
