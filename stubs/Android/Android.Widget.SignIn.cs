// Stand-in for the Android.Widget members (and Android.Text spans) that the sign-in section calls: an image
// view shows a bitmap, a text view keeps its compound drawables and styled text, an edit text its cursor.
using System.Collections.Generic;
using Android.Graphics;
using Android.Graphics.Drawables;
using Stubs;

namespace Android.Widget
{
    public partial class ImageView
    {
        public Drawable Drawable { get; private set; }
        public void SetImageBitmap(Bitmap bm) { Drawable = bm == null ? null : new BitmapDrawable(bm); Source = bm?.ToString(); }
    }

    public partial class TextView
    {
        /// <summary>The drawables at the left, top, right and bottom ("@drawable/name", null when none).</summary>
        public readonly string[] CompoundDrawables = new string[4];
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom)
        {
            int i = 0;
            foreach (var id in new[] { left, top, right, bottom }) { var r = id == 0 ? null : Host.ResourceName(id); CompoundDrawables[i++] = id == 0 ? null : r == null ? id.ToString() : "@" + r.Value.kind.ToLower() + "/" + r.Value.name; }
        }
        public void SetText(Java.Lang.ICharSequence text, BufferType type) => Text = text?.ToString();
    }

    public partial class EditText
    {
        public int SelectionStart { get; private set; }
        public void SetSelection(int index) => SelectionStart = index;
    }
}

namespace Android.Text
{
    public enum SpanTypes { ExclusiveExclusive = 33, ExclusiveInclusive = 34, InclusiveExclusive = 17, InclusiveInclusive = 18 }

    /// <summary>Text with marked ranges; a range outside the text throws, as on the phone.</summary>
    public partial class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly string text;
        public readonly List<(Java.Lang.Object what, int start, int end)> Spans = new List<(Java.Lang.Object, int, int)>();
        public SpannableString(string text) { this.text = text ?? ""; }
        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > text.Length || start > end) throw new Java.Lang.IndexOutOfBoundsException("setSpan (" + start + " ... " + end + ") ends beyond length " + text.Length);
            Spans.Add((what, start, end));
        }
        public override string ToString() => text;
    }
}

namespace Android.Text.Style
{
    public partial class BackgroundColorSpan : Java.Lang.Object
    {
        public BackgroundColorSpan(int color) { BackgroundColor = color; }
        public int BackgroundColor { get; }
    }
}

namespace Java.Lang
{
    public partial class IndexOutOfBoundsException : Exception { public IndexOutOfBoundsException(string message) : base(message) { } }
}
