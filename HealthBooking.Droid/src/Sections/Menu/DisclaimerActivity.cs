/*
 * Shows the legal text. The title_legal_text string resource is parsed as HTML in legacy mode and
 * set as formatted text on the label, so tags in the resource render as styling instead of showing
 * literally. The back image calls OnBackPressed.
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
    [Activity(Label = "DisclaimerActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class DisclaimerActivity : AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_disclaimer);

            var backButton = FindViewById<ImageView>(Resource.Id.BackButton);
            var disclaimerLabel = FindViewById<TextView>(Resource.Id.lbl_disclaimer);

            var disclaimerHtmlStr = Resources.GetString(Resource.String.title_legal_text);
            // Legacy mode separates block elements such as paragraphs with blank lines.
            disclaimerLabel.TextFormatted = HtmlCompat.FromHtml(disclaimerHtmlStr, HtmlCompat.FromHtmlModeLegacy);

            backButton.Click += BackButton_Click;
        }

        private void BackButton_Click(object sender, System.EventArgs e)
        {
            OnBackPressed();
        }
    }
}
