// Stand-in for the Android support libraries (Android.Support.V7.App, V4.App, V4.Content, V4.View,
// V4.Widget, Design.Widget): AppCompatActivity, fragments and dialog fragments, DrawerLayout, Snackbar.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Stubs;

namespace Android.Support.V7.App
{
    public partial class AppCompatActivity : Android.Support.V4.App.FragmentActivity { }
}

namespace Android.Support.V4.App
{
    public partial class FragmentActivity : Activity
    {
        public FragmentManager SupportFragmentManager { get; } = new FragmentManager();
    }

    public partial class FragmentManager : Java.Lang.Object { }

    public partial class Fragment : Java.Lang.Object
    {
        /// <summary>
        /// In this stub Activity and Context always give the host's top activity, even for a
        /// fragment that was never added. Android's getActivity gives null while the fragment is
        /// not attached.
        /// </summary>
        public Android.App.Activity Activity => Host.Top;
        public Context Context => Host.Top;
        public Bundle Arguments { get; set; }
        public global::Android.Views.View View { get; internal set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
    }

    /// <summary>Show puts a dialog (its view from OnCreateView) over the top activity; Dismiss removes it.</summary>
    public partial class DialogFragment : Fragment
    {
        Dialog dialog;
        public bool Cancelable { get; set; } = true;
        public Dialog Dialog => dialog;
        public bool IsAdded => dialog != null;
        /// <summary>
        /// This stub ignores manager, shows the dialog at once and makes tag the dialog's title.
        /// Android's DialogFragment.show commits a fragment transaction that keeps tag as the
        /// fragment's tag, and it builds the dialog through OnCreateDialog.
        /// </summary>
        public virtual void Show(FragmentManager manager, string tag)
        {
            dialog?.Dismiss();
            dialog = new Dialog(Host.Top) { Title = tag };
            OnCreate(null);
            View = OnCreateView(new LayoutInflater(Host.Top), null, null);
            dialog.View = View;
            dialog.Cancelable = Cancelable;
            dialog.Show();
        }
        public virtual void Dismiss() { dialog?.Dismiss(); dialog = null; }
    }

    public static partial class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
    }
}

namespace Android.Support.V4.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
    }
}

namespace Android.Support.V4.View
{
    public static partial class GravityCompat
    {
        public const int Start = 8388611, End = 8388613;
    }
}

namespace Android.Support.V4.Widget
{
    /// <summary>The first child without android:layout_gravity is the content; the others are drawers, shown only while open.</summary>
    public partial class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context) { }
        readonly HashSet<string> open = new HashSet<string>();

        static string Side(int gravity) => gravity == V4.View.GravityCompat.End || gravity == 5 ? "end" : "start";
        // A drawer is named by android:layout_gravity; a later child without one is taken for the end drawer.
        string Side(global::Android.Views.View v) => v.Attributes != null && v.Attributes.TryGetValue("layout_gravity", out var g) ? (g.Contains("end") || g.Contains("right") ? "end" : g.Contains("start") || g.Contains("left") ? "start" : null) : children.IndexOf(v) > 0 ? "end" : null;

        public bool IsDrawerOpen(int gravity) => open.Contains(Side(gravity));
        /// <summary>
        /// Opening a side that has no drawer only records that side here. Android's OpenDrawer
        /// throws when no drawer has that gravity.
        /// </summary>
        public void OpenDrawer(int gravity) => open.Add(Side(gravity));
        public void CloseDrawer(int gravity) => open.Remove(Side(gravity));
        public void CloseDrawers() => open.Clear();
        public bool AnyOpen => open.Count > 0;
        public override IEnumerable<global::Android.Views.View> ShownChildren => children.Where(c => Side(c) == null || open.Contains(Side(c)));
    }
}

namespace Android.Support.Design.Widget
{
    /// <summary>A message at the foot of the screen; the device prints it, and "button positive" presses its action.</summary>
    public partial class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2, LengthShort = -1, LengthLong = 0;
        public static Snackbar Current;
        public string Text;
        public string ActionText;
        Action<View> action;
        View view;
        public int Duration;
        public Android.App.Activity Owner = Host.Top;
        public static Snackbar Make(View view, string text, int duration) => new Snackbar { view = view, Text = text, Duration = duration };
        public static Snackbar Make(View view, int resId, int duration) => Make(view, Host.GetString(resId), duration);
        public Snackbar SetAction(string text, Action<View> listener) { ActionText = text; action = listener; return this; }
        public void Show() { Current = this; Host.Event("snackbar: " + Text + (ActionText != null ? " [" + ActionText + "]" : "")); }
        public void Dismiss() { if (Current == this) Current = null; }
        /// <summary>The user presses the action.</summary>
        public void Press() { Dismiss(); action?.Invoke(view); }
    }
}
