// The phone's screen and touch: the driver that both the console device (Program.cs) and the tests use.
// Commands are methods named Do_<verb> (sections add theirs, e.g. Do_date, in partial files of this class).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;

namespace Stubs.Device
{
    public partial class Phone
    {
        /// <summary>Tests: a bad command, a crash of the app or a busy timeout throws. The console device prints them instead.</summary>
        public bool Strict = true;
        public Assembly App { get; private set; }
        public readonly string DataFolder;
        List<string> last = new List<string>();
        Type lastActivity;

        /// <summary>A phone with its own app data folder (a fresh temp folder if none is given).</summary>
        public Phone(string dataFolder = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "healthbooking-test-" + Guid.NewGuid().ToString("N"));
        }

        public Activity Top => Host.Top;

        /// <summary>Resets the host, then launches the activity marked MainLauncher = true; returns the screen.</summary>
        public string Start()
        {
            Host.Reset();
            Host.DataDir = DataFolder;
            // The app's personal folder (SpecialFolder.Personal, on .NET $HOME/Documents) is <data>/Documents (FileAccessUtils puts the database beside it).
            Directory.CreateDirectory(Path.Combine(DataFolder, "Documents"));
            Environment.SetEnvironmentVariable("HOME", DataFolder);
            App = Host.App = Assembly.Load("HealthBooking.Droid");
            var launcher = App.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("no activity has MainLauncher = true");
            // A new app process: the shared layer's in-memory cache of the signed-in user starts empty.
            typeof(HealthBooking.BL.EntityManagers.UserManager).GetField("user", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(HealthBooking.BL.EntityManagers.UserManager.Instance, null);
            last = new List<string>(); lastActivity = null;
            return Settle(() => Host.Launch(launcher));
        }

        /// <summary>Runs one command line ("tap btnNext", "type edtEmail a@b.c", ...) and returns what changed on screen.</summary>
        public string Run(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts[0];
            var method = GetType().GetMethod("Do_" + verb, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                ?? throw new PhoneException("unknown command: " + verb);
            var args = parts.Skip(1).ToArray();
            return Settle(() =>
            {
                try { method.Invoke(this, new object[] { args }); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            });
        }

        /// <summary>The whole screen: the top activity, its shown views, an open dialog, the snackbar.</summary>
        public string Screen() => string.Join("\n", Lines());

        /// <summary>Runs an action on the main thread, pumps until the app is idle, and reports the changes and events.</summary>
        string Settle(Action action)
        {
            int crashes = Host.Crashes.Count;
            PhoneException bad = null;
            Host.Post(() => { try { action(); } catch (PhoneException e) { bad = e; } });
            bool idle = Host.Looper.Pump();
            if (bad != null && Strict) throw bad;
            if (Host.Crashes.Count > crashes && Strict) throw new PhoneException("the app crashed: " + Host.Crashes[crashes], Host.Crashes[crashes]);
            if (!idle && Strict) throw new TimeoutException("the app is still busy after " + Host.Looper.Limit);
            var now = Lines();
            var sb = new StringBuilder();
            if (bad != null) sb.AppendLine("error: " + bad.Message);
            if (Top?.GetType() != lastActivity) sb.AppendLine(string.Join("\n", now));
            else
            {
                foreach (var l in last.Except(now)) sb.AppendLine("- " + l.Trim());
                foreach (var l in now.Except(last)) sb.AppendLine("+ " + l.Trim());
            }
            foreach (var e in Host.Events) sb.AppendLine("* " + e);
            if (!idle) sb.AppendLine("* still busy after " + Host.Looper.Limit);
            Host.Events.Clear();
            // A short or long snackbar is gone by the next command; an indefinite one stays until pressed.
            if (Snackbar.Current != null && Snackbar.Current.Duration != Snackbar.LengthIndefinite) { Snackbar.Current = null; now = Lines(); }
            last = now; lastActivity = Top?.GetType();
            return sb.ToString().TrimEnd();
        }

        List<string> Lines()
        {
            var lines = new List<string>();
            var top = Top;
            if (top == null) { lines.Add("(no activity: the app is closed)"); return lines; }
            lines.Add("screen " + top.GetType().Name);
            if (top.ContentView != null) Describe(top.ContentView, 1, lines);
            foreach (var d in Host.Dialogs.Where(d => d.Owner == top || d.Owner == null))
            {
                var buttons = string.Join(" ", new[] { "positive", "negative", "neutral" }.Select((n, i) => d.ButtonTexts[i] == null ? null : "[" + n + ": " + d.ButtonTexts[i] + "]").Where(b => b != null));
                lines.Add(("dialog " + Quote(d.Title) + " " + Quote(d.Message) + " " + buttons).TrimEnd());
                if (d.View != null) Describe(d.View, 1, lines);
            }
            if (Snackbar.Current != null && Snackbar.Current.Owner == top) lines.Add("snackbar " + Quote(Snackbar.Current.Text) + (Snackbar.Current.ActionText != null ? " [positive: " + Snackbar.Current.ActionText + "]" : ""));
            return lines;
        }

        static string Quote(string s) => s == null ? "" : "\"" + s + "\"";

        /// <summary>One line per shown view that has an id or something to say: "Type id text/state".</summary>
        static void Describe(View v, int depth, List<string> lines)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var said = v.Describe();
            bool show = v.Id != -1 && v.Id != 0 || said != "";
            if (show) lines.Add(new string(' ', depth * 2) + (v.GetType().Name + " " + Host.IdName(v.Id) + " " + said).TrimEnd());
            foreach (var c in v.ShownChildren.ToList()) Describe(c, show ? depth + 1 : depth, lines);
        }

        // ---- finding views ------------------------------------------------------------------------

        /// <summary>The shown views a user can touch now: the open dialog's if one is open, else the activity's.</summary>
        public IEnumerable<View> Touchable()
        {
            var top = Top;
            var dialog = Host.Dialogs.LastOrDefault(d => d.Owner == top || d.Owner == null);
            var root = dialog != null ? dialog.View : top?.ContentView;
            return root == null ? Enumerable.Empty<View>() : Shown(root);
        }

        static IEnumerable<View> Shown(View v)
        {
            if (v.Visibility != ViewStates.Visible) yield break;
            yield return v;
            foreach (var c in v.ShownChildren.ToList()) foreach (var d in Shown(c)) yield return d;
        }

        /// <summary>The first shown, touchable view with this id name.</summary>
        public View Find(string id) => Touchable().FirstOrDefault(v => Host.IdName(v.Id) == id)
            ?? throw new PhoneException("no view '" + id + "' on screen" + (Host.Dialogs.Any() ? " (a dialog is open)" : ""));

        public T Find<T>(string id) where T : View => Find(id) as T ?? throw new PhoneException("'" + id + "' is not a " + typeof(T).Name);

        /// <summary>The text of a shown view, for asserts.</summary>
        public string Text(string id) => Find<TextView>(id).Text;

        // ---- commands ------------------------------------------------------------------------------

        void Do_screen(string[] a) { lastActivity = null; }

        void Do_tap(string[] a)
        {
            var v = Find(Arg(a, 0));
            if (!v.Enabled) throw new PhoneException(Arg(a, 0) + " is disabled");
            v.PerformClick();
        }

        void Do_type(string[] a)
        {
            var v = Find<TextView>(Arg(a, 0));
            if (!v.Enabled) throw new PhoneException(Arg(a, 0) + " is disabled");
            v.Text = a.Length > 1 ? a[1] : "";
        }

        void Do_check(string[] a)
        {
            var v = Find<CompoundButton>(Arg(a, 0));
            bool on = Arg(a, 1) == "on";
            if (v.Checked != on) v.PerformClick();
        }

        /// <summary>pick ID N [CHILD]: item N (from 0) of a list, spinner or pager; lists with groups take a child index.</summary>
        void Do_pick(string[] a)
        {
            var rest = (a.Length > 1 ? a[1] : "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (rest.Length == 0 || !int.TryParse(rest[0], out int n)) throw new PhoneException("usage: pick ID N [CHILD]");
            int child = rest.Length > 1 && int.TryParse(rest[1], out var c) ? c : -1;
            if (!Find(Arg(a, 0)).Pick(n, child)) throw new PhoneException("no item " + n + " in " + Arg(a, 0));
        }

        void Do_back(string[] a)
        {
            var top = Top;
            var dialog = Host.Dialogs.LastOrDefault(d => d.Owner == top || d.Owner == null);
            if (dialog != null) { if (dialog.Cancelable) dialog.Cancel(); return; }
            var drawer = top?.ContentView == null ? null : Shown(top.ContentView).OfType<DrawerLayout>().FirstOrDefault(d => d.AnyOpen);
            if (drawer != null) { drawer.CloseDrawers(); return; }
            top?.OnBackPressed();
        }

        void Do_button(string[] a)
        {
            int which = Array.IndexOf(new[] { "positive", "negative", "neutral" }, Arg(a, 0));
            if (which < 0) throw new PhoneException("usage: button positive|negative|neutral");
            var top = Top;
            var dialog = Host.Dialogs.LastOrDefault(d => d.Owner == top || d.Owner == null);
            if (dialog != null) { if (dialog.ButtonTexts[which] == null) throw new PhoneException("the dialog has no " + Arg(a, 0) + " button"); dialog.Press(which); }
            else if (which == 0 && Snackbar.Current?.ActionText != null) Snackbar.Current.Press();
            else throw new PhoneException("no dialog is open");
        }

        static string Arg(string[] a, int i) => a.Length > i ? a[i] : throw new PhoneException("missing argument");
    }

    public class PhoneException : Exception
    {
        public PhoneException(string message, Exception inner = null) : base(message, inner) { }
    }
}
