// Stand-in for the Stripe Android SDK (Com.Stripe.Android): the card widget (number, expiry and CVC fields
// that raise their "complete" events and build a Card), the Card checks, and the billing service itself.
// Stripe is a billing service: CreateToken refuses the card ("Your card was declined.") unless a test's own
// call sets Stripe.Pays = true (after Phone.Start, which resets it); then it issues a fresh token id.
using System;
using System.Linq;
using Com.Stripe.Android.Model;
using Stubs;

namespace Com.Stripe.Android
{
    public partial interface ITokenCallback
    {
        void OnError(Java.Lang.Exception error);
        void OnSuccess(Token token);
    }

    public partial class Stripe : Java.Lang.Object
    {
        /// <summary>Whether the billing service accepts cards; only a test sets it (false after every reset).</summary>
        public static bool Pays;
        static Stripe() { Host.OnReset += () => Pays = false; }

        public Stripe(global::Android.Content.Context context) { }

        /// <summary>Answers on the main thread, as the SDK does after its network call.</summary>
        public void CreateToken(Card card, string publishableKey, ITokenCallback callback) => Host.Post(() =>
        {
            if (Pays && card.ValidateCard()) callback.OnSuccess(new Token("tok_" + Guid.NewGuid().ToString("N")));
            else callback.OnError(new Java.Lang.Exception("Your card was declined."));
        });
    }
}

namespace Com.Stripe.Android.Model
{
    public partial class Token : Java.Lang.Object
    {
        public Token(string id) { Id = id; }
        public string Id { get; }
    }

    public partial class Card : Java.Lang.Object
    {
        public Card(string number, int expMonth, int expYear, string cvc) { Number = number; ExpMonth = expMonth; ExpYear = expYear; Cvc = cvc; }
        public string Number { get; }
        public int ExpMonth { get; }
        public int ExpYear { get; }
        public string Cvc { get; }
        public string Last4 => Number.Substring(Number.Length - 4);
        public string Brand => Number.StartsWith("4") ? "Visa" : Number.StartsWith("5") ? "MasterCard" : Number.StartsWith("34") || Number.StartsWith("37") ? "American Express" : "Unknown";

        /// <summary>The number passes the Luhn check, the expiry month has not passed, the CVC has 3 or 4 digits.</summary>
        public bool ValidateCard()
        {
            int sum = Number.Reverse().Select((c, i) => { int d = (c - '0') * (i % 2 == 1 ? 2 : 1); return d > 9 ? d - 9 : d; }).Sum();
            var now = DateTime.Now;
            return sum % 10 == 0 && ExpMonth >= 1 && ExpMonth <= 12 && (ExpYear > now.Year || ExpYear == now.Year && ExpMonth >= now.Month) && Cvc.Length is 3 or 4;
        }
    }
}

namespace Com.Stripe.Android.View
{
    using global::Android.Widget;

    /// <summary>Three fields the user types into: et_card_number, et_expiry_date (MM/YY) and et_cvc.</summary>
    public partial class CardInputWidget : LinearLayout
    {
        readonly EditText number, expiry, cvc;
        public event EventHandler CardComplete, ExpirationComplete, CvcComplete;

        public CardInputWidget(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            number = Field("et_card_number", "Card number", () => Digits(number.Text)?.Length is >= 13 and <= 19, () => CardComplete);
            expiry = Field("et_expiry_date", "MM/YY", () => Expiry() != null, () => ExpirationComplete);
            cvc = Field("et_cvc", "CVC", () => Digits(cvc.Text)?.Length is 3 or 4, () => CvcComplete);
        }

        EditText Field(string id, string hint, Func<bool> complete, Func<EventHandler> raised)
        {
            var field = new EditText(Context) { Id = Host.ResourceId("Id", id), Hint = hint };
            field.AfterTextChanged += (s, e) => { if (complete()) raised()?.Invoke(this, EventArgs.Empty); };
            AddView(field);
            return field;
        }

        static string Digits(string s) { s = (s ?? "").Replace(" ", ""); return s.Length > 0 && s.All(char.IsDigit) ? s : null; }

        (int month, int year)? Expiry()
        {
            var p = (expiry.Text ?? "").Split('/');
            return p.Length == 2 && int.TryParse(p[0], out int m) && int.TryParse(p[1], out int y) && p[1].Length == 2 ? (m, 2000 + y) : null;
        }

        /// <summary>The card typed in, or null while a field is incomplete.</summary>
        public Card Card => Digits(number.Text) is string n && n.Length >= 13 && n.Length <= 19 && Expiry() is var (m, y) && Digits(cvc.Text) is string c && c.Length is 3 or 4
            ? new Card(n, m, y, c) : null;
    }
}
