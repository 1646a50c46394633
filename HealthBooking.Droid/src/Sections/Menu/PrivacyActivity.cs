/*
 * Renders the title_legal_text string resource as HTML in legacy mode into the privacy label, so
 * markup in the resource shows as styled text. The back image closes the screen through
 * OnBackPressed.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.Text;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace HealthBooking.Droid.Sections.Menu
{
    [Activity(Label = "PrivacyActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class PrivacyActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_privacy);

            var backButton = FindViewById<ImageView>(Resource.Id.BackButton);
            var privacyLabel = FindViewById<TextView>(Resource.Id.lbl_title_privacy);

            var privacyHtmlStr = Resources.GetString(Resource.String.title_legal_text);
            // FromHtml returns spanned text, which goes to TextFormatted; assigning its plain
            // string to Text would lose the styling.
            privacyLabel.TextFormatted = HtmlCompat.FromHtml(privacyHtmlStr, HtmlCompat.FromHtmlModeLegacy);

            backButton.Click += BackButton_Click;
        }

        private void BackButton_Click(object sender, System.EventArgs e)
        {
            OnBackPressed();
        }
    }
}
