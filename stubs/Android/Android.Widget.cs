// Stand-in for Android.Widget (and Android.Text's text events): plain views that keep their state (text,
// hint, checked, image source) and raise their events; Toast is recorded for the device.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Stubs;

namespace Android.Widget
{
    public partial class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }

        string text = "";
        public virtual string Text
        {
            get => text;
            set
            {
                var old = text; text = value ?? "";
                // Setting the same text raises no event in this stub, unlike Android, where
                // setText notifies text watchers even when the text is unchanged.
                if (old == text) return;
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, old.Length, text.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
            }
        }
        public string Hint { get; set; }
        /// <summary>
        /// The getter gives a plain string here, so any spans passed to SetText are lost, unlike
        /// Android, which returns the styled text.
        /// </summary>
        public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(Text); set => Text = value?.ToString(); }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public void SetText(int resid) => Text = Host.GetString(resid);
        public void SetText(string text, BufferType type) => Text = text;
        public enum BufferType { Normal, Spannable, Editable }

        public override void Apply(Dictionary<string, string> a)
        {
            base.Apply(a);
            if (a.TryGetValue("text", out var t)) text = Host.Text(t);
            if (a.TryGetValue("hint", out var h)) Hint = Host.Text(h);
        }
        public override string Describe() =>
            ((Text ?? "") != "" ? "\"" + Text + "\"" : Hint != null ? "hint \"" + Hint + "\"" : "") + (Enabled ? "" : " [disabled]");
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context) { }
        bool isChecked;
        public virtual bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public override bool PerformClick() { if (!Enabled) return false; Checked = !Checked; return base.PerformClick(); }
        public override void Apply(Dictionary<string, string> a) { base.Apply(a); if (a.TryGetValue("checked", out var c)) isChecked = c == "true"; }
        public override string Describe() => (base.Describe() + (Checked ? " [on]" : " [off]")).Trim();

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }
        /// <summary>What the image shows: "@drawable/name", a URL or "bitmap".</summary>
        public string Source { get; set; }
        public void SetImageResource(int resId) { var r = Host.ResourceName(resId); Source = r == null ? resId.ToString() : "@" + r.Value.kind.ToLower() + "/" + r.Value.name; }
        public override void Apply(Dictionary<string, string> a) { base.Apply(a); if (a.TryGetValue("src", out var s)) Source = s; }
        public override string Describe() => ((Source != null ? "image " + Source : "") + " " + base.Describe()).Trim();
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context) { }
        /// <summary>
        /// Progress is stored as given in this stub, unlike Android, which clamps it to the range
        /// from the minimum up to Max.
        /// </summary>
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
    }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context) { }
        public Orientation Orientation { get; set; }
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public partial class Toast : Java.Lang.Object
    {
        string text;
        /// <summary>
        /// The context and duration are ignored here, and Show only records the text as a device
        /// event; Android displays it for a short or long time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { text = text };
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast { text = Host.GetString(resId) };
        public void Show() => Host.Event("toast: " + text);
    }
}

namespace Android.Text
{
    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public partial class AfterTextChangedEventArgs : EventArgs { }
}

namespace Android.Text
{
    public partial interface ISpanned : Java.Lang.ICharSequence { }
}

namespace Android.Support.V4.Text
{
    /// <summary>Html text: the tags are dropped and paragraph/line breaks kept.</summary>
    public static partial class HtmlCompat
    {
        public const int FromHtmlModeLegacy = 0, FromHtmlModeCompact = 63;
        /// <summary>
        /// The flags are ignored, and no styling spans are kept in this stub, unlike Android, which
        /// turns tags such as bold into spans; only br and closing p tags become line breaks.
        /// </summary>
        public static Android.Text.ISpanned FromHtml(string source, int flags) => new Spanned(System.Net.WebUtility.HtmlDecode(
            System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(source ?? "", @"<\s*(br|/p)\s*/?>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase), "<[^>]+>", "")));
        class Spanned : Java.Lang.String, Android.Text.ISpanned { public Spanned(string s) : base(s) { } }
    }
}
