// Stand-in for the Android platform members the search screens call: GridLayout, RelativeLayout's layout
// rules, a text view's colour list, the framework's transparent colour, a wrapper view's bridge constructor,
// Log.Error with an exception, and the view members a list sizes itself with (nothing is measured).
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Widget
{
    public partial class FrameLayout
    {
        protected FrameLayout(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(null) { }
    }

    public partial class GridLayout : Android.Views.ViewGroup
    {
        public GridLayout(Context context) : base(context) { }
        public GridLayout(Context context, IAttributeSet attrs) : base(context) { }
    }

    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3 }

    public partial class RelativeLayout
    {
        protected override Android.Views.ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public new partial class LayoutParams : Android.Views.ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            /// <summary>The rules set, by verb: the anchor view's id.</summary>
            public readonly Dictionary<LayoutRules, int> Rules = new Dictionary<LayoutRules, int>();
            public void AddRule(LayoutRules verb, int subject) => Rules[verb] = subject;
        }
    }

    public partial class TextView
    {
        public ColorStateList TextColors { get; private set; }
        public void SetTextColor(ColorStateList colors) => TextColors = colors;
    }
}

namespace Android.Content.Res
{
    /// <summary>A colour resource as a colour list: its #AARRGGBB text.</summary>
    public partial class ColorStateList : Java.Lang.Object
    {
        public readonly string Color;
        public ColorStateList(string color) { Color = color; }
        public override string ToString() => Color;
    }
}

namespace Android.Support.V4.Content
{
    public partial class ContextCompat
    {
        public static Android.Content.Res.ColorStateList GetColorStateList(Context context, int id) => new Android.Content.Res.ColorStateList(Stubs.Host.GetColorText(id));
    }
}

namespace Android.Views
{
    public partial class View
    {
        public int Width => 0;
        public int Height => 0;
        public void RequestLayout() { }
        protected virtual void OnAttachedToWindow() { }
        public virtual bool DispatchTouchEvent(MotionEvent e) => false;
    }

    public partial class View
    {
        public static partial class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        }
    }

    public partial class ViewGroup
    {
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }

    public partial class MotionEvent
    {
        public MotionEventActions Action { get; set; }
    }
}

namespace Android
{
    /// <summary>The platform's own resources (android.R), as far as the app names them.</summary>
    public partial class Resource
    {
        public partial class Color { public const int Transparent = 17170445; }
    }
}

namespace Android.Util
{
    public static partial class Log
    {
        public static int Error(string tag, string msg, System.Exception tr) => Debug(tag, msg + ": " + tr?.Message);
    }
}

namespace Stubs
{
    public static partial class Host
    {
        /// <summary>The platform's colours by number (GetColorText reads them first).</summary>
        public static readonly Dictionary<int, string> FrameworkColors = new Dictionary<int, string> { [Android.Resource.Color.Transparent] = "#00000000" };
    }
}
