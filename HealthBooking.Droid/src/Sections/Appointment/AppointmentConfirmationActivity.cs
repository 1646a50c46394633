/*
 * Shows a read-only summary of a chosen doctor, appointment, place and payment card, all taken
 * from intent extras, and gives the caller a yes-or-no answer. OnCreate deserializes the Doctor
 * and Appointment JSON extras, plus an optional CustomAddress, and fills every view from them.
 * Confirm returns Result.Ok with the TokenId extra passed back unchanged, cancel returns
 * Result.Canceled, and both close the screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Appointements;
using HealthBooking.Droid.Support.UI.Drawables;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;
using Newtonsoft.Json;

namespace HealthBooking.Droid.Sections.Appointment
{
    [Activity(Label = "AppointmentConfirmationActivity", Theme = "@style/Theme.AppCompat.Translucent", WindowSoftInputMode = SoftInput.AdjustPan)]
    public class AppointmentConfirmationActivity : Android.Support.V7.App.AppCompatActivity
    {
        private DoctorData profile;
        private AppointmentData appointmentData;
        /// <summary>
        /// Stays null unless the CustomAddress extra is present; when set, its name and address
        /// replace the appointment's own location on screen.
        /// </summary>
        private Location customUserLocation;
        /// <summary>
        /// Kept from OnCreate only so the confirm handler can return it.
        /// </summary>
        private string tokenId;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_appoitment_confirm);
            CircularImageView imgProfile = FindViewById<CircularImageView>(Resource.Id.imgDoctorProfile);
            TextView txtName = FindViewById<TextView>(Resource.Id.txtDoctorName);
            TextView txtExpertise = FindViewById<TextView>(Resource.Id.txtExpertise);
            TextView txtLanguages = FindViewById<TextView>(Resource.Id.txtLanguages);
            TextView txtDate = FindViewById<TextView>(Resource.Id.txtDate);
            TextView txtTime = FindViewById<TextView>(Resource.Id.txtTime);
            TextView txtLocationName = FindViewById<TextView>(Resource.Id.txtLocationName);
            TextView txtLocationAddress = FindViewById<TextView>(Resource.Id.txtLocationAddress);
            TextView txtAppoitmentCost = FindViewById<TextView>(Resource.Id.txtDistance);
            TextView txtAppoitDistance = FindViewById<TextView>(Resource.Id.txtPrice);
            TextView txtPayment = FindViewById<TextView>(Resource.Id.txtPayment);
            Button btnCancel = FindViewById<Button>(Resource.Id.btn_cancel);
            Button btnPay = FindViewById<Button>(Resource.Id.btn_confirm);

            btnCancel.Click += ButtonCancel_Click;
            btnPay.Click += ButtonConfirm_Click;

            if (this.Intent.HasExtra("CustomAddress"))
            {
                customUserLocation = JsonConvert.DeserializeObject<Location>(Intent.GetStringExtra("CustomAddress"));
            }
            // Doctor and Appointment are read without a HasExtra check, unlike CustomAddress, so
            // the caller has to supply both as JSON.
            profile = JsonConvert.DeserializeObject<DoctorData>(Intent.GetStringExtra("Doctor"));
            appointmentData = JsonConvert.DeserializeObject<AppointmentData>(Intent.GetStringExtra("Appointment"));
            var lastFour = Intent.GetStringExtra("LastTwo");
            var cardType = Intent.GetStringExtra("CardType");
            tokenId = Intent.GetStringExtra("TokenId");

            // With no image name, the layout's default picture stays; otherwise the name is
            // appended to the doctor storage endpoint and loaded asynchronously into the round
            // image view.
            if (!string.IsNullOrEmpty(profile.ImageURL))
            {
                var imageUrl = AppUtils.AzureStorageEndPoint_Doctor + profile.ImageURL;
                ImageService.Instance.LoadUrl(imageUrl).Into(imgProfile);
            }

            txtName.Text = profile.Name;
            // An empty specialty falls back to the general-practice text; any other value is
            // translated from its app code.
            txtExpertise.Text = string.IsNullOrEmpty(profile.Specialty) ? Resources.GetString(Resource.String.generic_generalpractice) : LangUtils.GetSpecialtyFromAppCode(profile.Specialty);
            txtLanguages.Text = Droid.Support.Utils.StringUtils.GetLinkedLanguage(profile.Languages);
            // Cost is a string shown as it stands with a euro sign after it, so a cost of "25"
            // reads "25€".
            txtAppoitmentCost.Text = appointmentData.Cost + "€";
            txtAppoitDistance.Text = Utilities.StringUtils.GetFormattedDistance(appointmentData.Distance);
            // Shown as, for example, "Visa ended in 4242", with the label text taken from resources.
            txtPayment.Text = cardType + " " + Resources.GetString(Resource.String.generic_endedin) + " " + lastFour;
            txtLocationName.Text = customUserLocation == null ? appointmentData.Location.Name : customUserLocation.Name;
            txtLocationAddress.Text = customUserLocation == null ? appointmentData.Location.Address : customUserLocation.Address;
            // Day-month and hour-minute come from the same Date, so both lines describe one
            // moment.
            txtDate.Text = DateUtils.FormatDateTimeDayMonth(appointmentData.Date);
            txtTime.Text = DateUtils.FormatDateTimeHourMinutes(appointmentData.Date);
        }

        private void ButtonConfirm_Click(object sender, EventArgs e)
        {
            // The result intent carries only TokenId, handed back unchanged together with
            // Result.Ok.
            Intent intent = new Intent();
            intent.PutExtra("TokenId", tokenId);
            SetResult(Result.Ok, intent);
            Finish();
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            // An empty intent is still passed with Result.Canceled, so the caller receives a
            // result intent on this path as well.
            Intent intent = new Intent();
            SetResult(Result.Canceled, intent);
            Finish();
        }
    }
}
