// Stand-in for the Android.Views members that the sign-in section's screens and custom views call:
// measuring, drawing and focus (nothing is drawn or measured: a view measures 0 unless it says otherwise),
// and the background a view keeps (a colour or a resource).
using Android.Graphics;
using Stubs;

namespace Android.Views
{
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }

    public partial class View
    {
        /// <summary>The background: a colour (#AARRGGBB) or "@color/name" / "@drawable/name".</summary>
        public string Background { get; private set; }
        public void SetBackgroundColor(Color color) => Background = color.ToString();
        public void SetBackgroundResource(int resid) { var r = Host.ResourceName(resid); Background = r == null ? resid.ToString() : "@" + r.Value.kind.ToLower() + "/" + r.Value.name; }

        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public void Invalidate() { }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension(0, 0);
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        public void Layout(int l, int t, int r, int b) { }
        public void BuildDrawingCache() { }
        public void Draw(Canvas canvas) => OnDraw(canvas);
        public bool RequestFocus() => true;
        public Android.OS.IBinder WindowToken { get; } = new Android.OS.Binder();

        public static partial class MeasureSpec
        {
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));
            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;
        }
    }
}

namespace Android.OS
{
    public partial interface IBinder { }
    public partial class Binder : Java.Lang.Object, IBinder { }
}
