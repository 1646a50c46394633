/*
 * Collects card details for an appointment payment and runs it in two steps: a Stripe token is
 * created from the card, then a purchase is recorded for the active user once a confirmation
 * screen returns. The doctor, appointment and optional custom address arrive as JSON extras and
 * are kept in fields. They are handed to TokenCallBack, which forwards them with the token id to
 * AppointmentConfirmationActivity under request code 112. When that screen returns Ok,
 * OnActivityResult reads the returned TokenId and the appointment cost and calls Charge. Charge's
 * success handler returns the purchase id with Ok, while Cancel returns Canceled without one.
 */
using System;

using Android.App;
using Android.OS;
using Android.Support.V7.App;

using Com.Stripe.Android;
using Com.Stripe.Android.Model;
using Com.Stripe.Android.View;
using Android.Widget;
using HealthBooking.Droid.Support.UI;
using HealthBooking.DAL.Models.Payments;
using HealthBooking.BL.EntityManagers;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using Android.Content;
using Newtonsoft.Json;
using HealthBooking.Utilities.Models;
using HealthBooking.BL.Models.Appointements;
using HealthBooking.Utilities;

namespace HealthBooking.Droid.Sections.Appointment.Payments
{
    [Activity(Label = "PaymentActivity", Theme = "@style/Theme.AppCompat.Translucent", WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class PaymentActivity : AppCompatActivity
    {
        private DoctorData profile;
        private AppointmentData appointmentData;
        /// <summary>
        /// Null unless the CustomAddress extra was present; TokenCallBack forwards it only when it
        /// is non-null.
        /// </summary>
        private Location customUserLocation;

        private CardInputWidget cardInput;
        private ProgressBar progressBar;
        private TextView txtWarning;
        private Button buttonConfirm;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_payment);

            cardInput = FindViewById<CardInputWidget>(Resource.Id.card);
            progressBar = FindViewById<ProgressBar>(Resource.Id.progressBar);
            txtWarning = FindViewById<TextView>(Resource.Id.warningTxt);
            Button cancel = FindViewById<Button>(Resource.Id.cancel);
            buttonConfirm = FindViewById<Button>(Resource.Id.confirm);

            if(Intent.HasExtra("CustomAddress"))
                customUserLocation = JsonConvert.DeserializeObject < Location >(Intent.GetStringExtra("CustomAddress"));

            profile = JsonConvert.DeserializeObject<DoctorData>(Intent.GetStringExtra("Doctor"));
            // Later steps depend on this object: Charge uses its Id and Cost, and the confirmation
            // screen receives it again as JSON.
            appointmentData = JsonConvert.DeserializeObject<AppointmentData>(Intent.GetStringExtra("Appointment"));

            cardInput.CardComplete += CardInput_CardComplete;
            cardInput.CvcComplete += CardInput_CvcComplete;
            cardInput.ExpirationComplete += CardInput_ExpirationComplete;

            cancel.Click += ButtonCancel_Click;
            buttonConfirm.Click += ButtonConfirm_Click;

            // Confirm stays disabled until one of the card-completion handlers finds a card that
            // passes ValidateCard.
            buttonConfirm.Enabled = false;

            progressBar.Visibility = Android.Views.ViewStates.Invisible;
            txtWarning.Visibility = Android.Views.ViewStates.Invisible;
        }

        /// <summary>
        /// The three completion handlers each re-run ValidateCard, so the button follows whichever
        /// part the user finished last; if the widget has no Card yet, the button state is left as
        /// it was.
        /// </summary>
        private void CardInput_ExpirationComplete(object sender, EventArgs e)
        {
            if (cardInput.Card != null)
            {
                bool valid = cardInput.Card.ValidateCard();
                buttonConfirm.Enabled = valid;
            }
        }

        private void CardInput_CvcComplete(object sender, EventArgs e)
        {
            if (cardInput.Card != null)
            {
                bool valid = cardInput.Card.ValidateCard();
                buttonConfirm.Enabled = valid;
            }
        }

        private void CardInput_CardComplete(object sender, EventArgs e)
        {
            if(cardInput.Card != null)
            {
                // Besides validating, this handler sets the warning text in advance; the text
                // stays invisible until confirm is pressed.
                txtWarning.Text = Resources.GetString(Resource.String.creatingPaymentNonce);
                bool valid = cardInput.Card.ValidateCard();
                buttonConfirm.Enabled = valid;
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent();
            // Canceled with an empty intent tells the opener that no PurchaseId was produced.
            SetResult(Result.Canceled, intent);
            Finish();
        }
		
        private void ButtonConfirm_Click(object sender, EventArgs e)
        {
            progressBar.Visibility = Android.Views.ViewStates.Visible;
            txtWarning.Visibility = Android.Views.ViewStates.Visible;
            txtWarning.Text = Resources.GetString(Resource.String.creatingPaymentNonce);

            var card = cardInput.Card;
            // Card is null when the widget has no usable entry, so the flow stops here with the
            // invalid-card text.
            if (card == null)
            {
                txtWarning.Text = Resources.GetString(Resource.String.invalidCard);
                return;
            }

            // Tokenization completes asynchronously in TokenCallBack, which receives references to
            // the views and data it needs instead of reaching into this activity.
            new Stripe(this).CreateToken(card, AppUtils.StripeKey, new TokenCallBack(this, cardInput, progressBar, txtWarning, profile, appointmentData, customUserLocation));
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // 112 matches the code TokenCallBack.OnSuccess starts the confirmation screen with, so
            // only an Ok return from that screen starts the charge.
            if (requestCode == 112 && resultCode == Result.Ok)
            {
                progressBar.Visibility = Android.Views.ViewStates.Visible;
                txtWarning.Visibility = Android.Views.ViewStates.Visible;

                String tokenId = data.GetStringExtra("TokenId");
                // Cost strings shorter than 10 characters are parsed, so "45.50" is charged as
                // 45.5; longer strings are charged as 0, and text that is not a number makes
                // decimal.Parse throw.
                decimal price = (appointmentData.Cost.Length < 10)? decimal.Parse(appointmentData.Cost) : 0;
                Charge(tokenId, (double)price);
            }
        }

        /// <summary>
        /// Builds a purchase request from the token, amount, active user id and appointment id; the
        /// outcome arrives on one of the two handlers below.
        /// </summary>
        public void Charge(string token, double amount)
        {
            var user = UserManager.Instance.ActiveUser;

            PurchaseRequest request = new PurchaseRequest(token, amount, user.Id, appointmentData.Id);
            RequestHandler<PurchaseResponse> handler = new RequestHandler<PurchaseResponse>(OnCreatePurchaseSuccess, OnCreatePurchaseError);
            PaymentsManager.CreatePurchase(request, handler);
        }

        private void OnCreatePurchaseError(RequestError error)
        {
            // The warning stays visible with the invalid-card text for any purchase failure, and
            // the activity stays open so the user can try again.
            progressBar.Visibility = Android.Views.ViewStates.Invisible;
            txtWarning.Text = Resources.GetString(Resource.String.invalidCard);
        }

        private void OnCreatePurchaseSuccess(PurchaseResponse response)
        {
            txtWarning.Text = Resources.GetString(Resource.String.purchaseSuccessfull);

            progressBar.Visibility = Android.Views.ViewStates.Invisible;
            Intent intent = new Intent();
            intent.PutExtra("PurchaseId", response.PurchaseId);
            // Ok plus PurchaseId tells the opener the payment is complete; the success text is set
            // just before the activity closes.
            SetResult(Result.Ok, intent);
            Finish();
        }

        /// <summary>
        /// Stripe token callback; it derives from Java.Lang.Object so the Java binding can call it.
        /// </summary>
        public class TokenCallBack : Java.Lang.Object, ITokenCallback
        {
            private Activity activity;
            private CardInputWidget cardInput;
            private ProgressBar progressBar;
            private TextView txtWarning;
            private DoctorData profile;
            private AppointmentData appointmentData;
            private Location customUserLocation;

            public TokenCallBack(Activity activity, CardInputWidget cardInput, ProgressBar progressBar, TextView txtWarning, DoctorData profile, AppointmentData appointmentData, Location customUserLocation)
            {
                this.activity = activity;
                this.cardInput = cardInput;
                this.progressBar = progressBar;
                this.txtWarning = txtWarning;
                this.profile = profile;
                this.appointmentData = appointmentData;
                this.customUserLocation = customUserLocation;
            }

            public void OnError(Java.Lang.Exception error)
            {
                progressBar.Visibility = Android.Views.ViewStates.Invisible;
                txtWarning.Text = error.LocalizedMessage;
            }

            /// <summary>
            /// Passes the confirmation screen everything it needs, including the card's Last4 and
            /// Brand and the token id that later comes back for Charge.
            /// </summary>
            public void OnSuccess(Token token)
            {
                progressBar.Visibility = Android.Views.ViewStates.Invisible;
                txtWarning.Visibility = Android.Views.ViewStates.Invisible;

                var intent = new Intent(activity, typeof(AppointmentConfirmationActivity));
                intent.PutExtra("Doctor", JsonConvert.SerializeObject(profile));
                intent.PutExtra("Appointment", JsonConvert.SerializeObject(appointmentData));
                intent.PutExtra("LastTwo", cardInput.Card.Last4);
                intent.PutExtra("CardType", cardInput.Card.Brand);
                intent.PutExtra("TokenId", token.Id);

                if (customUserLocation != null)
                    intent.PutExtra("CustomAddress", JsonConvert.SerializeObject(customUserLocation));

                // Started from the owning activity so that its OnActivityResult receives code 112.
                activity.StartActivityForResult(intent, 112);
            }
        }
    }
}
