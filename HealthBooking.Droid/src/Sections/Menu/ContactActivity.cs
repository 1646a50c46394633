/*
 * Collects a subject and a message and passes them to an email app, addressed to the support
 * address from AppUtils. The screen sends nothing itself; the send button only starts an
 * ActionSend intent for another app to handle.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using HealthBooking.Utilities;

namespace HealthBooking.Droid.Sections.Menu
{
    [Activity(Label = "ContactActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class ContactActivity : AppCompatActivity
    {
        /// <summary>
        /// Kept as fields because the send handler reads their text at tap time, not at creation.
        /// </summary>
        EditText subjectEditText;
        EditText messageEditText;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_contact);

            subjectEditText = FindViewById<EditText>(Resource.Id.edt_subject);
            messageEditText = FindViewById<EditText>(Resource.Id.edt_message);

            var backButton = FindViewById<ImageView>(Resource.Id.BackButton);
            var sendButton = FindViewById<Button>(Resource.Id.btn_send);

            backButton.Click += BackButton_Click;

            sendButton.Click += SendButton_Click;
        }

        void SendButton_Click(object sender, System.EventArgs e)
        {
            // The texts are passed as they are, so empty fields give an email with an empty
            // subject or body. The message/rfc822 type limits the chooser to apps that handle
            // email.
            var intent = new Intent(Intent.ActionSend);
            intent.PutExtra(Intent.ExtraEmail, new string[] { AppUtils.SupportEmail });
            intent.PutExtra(Intent.ExtraSubject, subjectEditText.Text);
            intent.PutExtra(Intent.ExtraText, messageEditText.Text);
            intent.SetType("message/rfc822");
            StartActivity(intent);
        }

        private void BackButton_Click(object sender, System.EventArgs e)
        {
            OnBackPressed();
        }
    }
}
