// Stand-in for the Android system itself: the activity manager (task back stack, launches, results),
// the main thread's looper, the package's resources (layouts, ids, strings read from the app's Resources
// folder) and the system UI (dialogs, toasts, snackbars, implicit intents handed to other apps).
// Nothing is drawn; the device (stubs/Device) reads this state and prints it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;

namespace Stubs
{
    public static partial class Host
    {
        /// <summary>The app's assembly (the one with HealthBooking.Droid.Resource); found from the launched activities.</summary>
        public static Assembly App;
        public static readonly MainLooper Looper = new MainLooper();
        public static readonly List<Activity> Stack = new List<Activity>();
        /// <summary>Things the system shows outside the activity: toasts, snackbars, implicit intents, crashes; the device prints and clears them.</summary>
        public static readonly List<string> Events = new List<string>();
        public static readonly List<Intent> Intents = new List<Intent>();
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        public static readonly List<Exception> Crashes = new List<Exception>();
        /// <summary>Permissions the user refuses when asked (HEALTHBOOKING_DENY_PERMISSIONS = comma list; default: all granted when asked).</summary>
        public static readonly HashSet<string> Denied = new HashSet<string>();
        public static readonly HashSet<string> Granted = new HashSet<string>();
        /// <summary>Hooks the sections add: an implicit intent started for a result may be answered (camera, gallery, sign-in).</summary>
        public static readonly List<Func<Activity, Intent, int, bool>> IntentHandlers = new List<Func<Activity, Intent, int, bool>>();

        public static Activity Top => Stack.LastOrDefault(a => !a.IsFinishing) ?? Stack.LastOrDefault();

        /// <summary>Forgets everything: the stack, dialogs, events and resource caches. Called by the device on start.</summary>
        public static void Reset()
        {
            foreach (var a in Stack.ToList()) a.IsFinishing = true;
            Stack.Clear(); Events.Clear(); Intents.Clear(); Dialogs.Clear(); Crashes.Clear(); Granted.Clear(); Denied.Clear();
            foreach (var p in (Environment.GetEnvironmentVariable("HEALTHBOOKING_DENY_PERMISSIONS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)) Denied.Add(p.Trim());
            Looper.Reset(); Android.Support.Design.Widget.Snackbar.Current = null;
            ResetResources();
            OnReset?.Invoke();
        }
        /// <summary>Sections reset their own static state (pending requests, map markers...) here.</summary>
        public static event Action OnReset;

        public static void Event(string text) => Events.Add(text);

        /// <summary>Set by the device (a test's fresh folder); otherwise HEALTHBOOKING_DATA, else a folder under the temp folder.</summary>
        public static string DataDir;

        /// <summary>The app's data folder (preferences, the database under Library/Databases).</summary>
        public static string DataFolder
        {
            get
            {
                var d = DataDir ?? Environment.GetEnvironmentVariable("HEALTHBOOKING_DATA");
                if (string.IsNullOrEmpty(d)) d = Path.Combine(Path.GetTempPath(), "healthbooking-data");
                Directory.CreateDirectory(d);
                return d;
            }
        }

        /// <summary>The app's folder (HealthBooking.Droid): HEALTHBOOKING_APP, else found walking up from the running directory.</summary>
        public static string AppFolder
        {
            get
            {
                var s = Environment.GetEnvironmentVariable("HEALTHBOOKING_APP");
                if (!string.IsNullOrEmpty(s)) return s;
                foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                    for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        var c = Path.Combine(d.FullName, "HealthBooking.Droid");
                        if (Directory.Exists(c)) return c;
                    }
                throw new DirectoryNotFoundException("HealthBooking.Droid not found; set HEALTHBOOKING_APP");
            }
        }

        // ---- activities ------------------------------------------------------------------------

        /// <summary>Starts an activity as the launcher does: a new task with it as root.</summary>
        public static Activity Launch(Type activity)
        {
            App ??= activity.Assembly;
            Post(() => Start(null, new Intent(Application.Context, activity), -1));
            Looper.Pump();
            return Top;
        }

        /// <summary>StartActivity / StartActivityForResult: explicit intents create the activity (on the main queue, after the caller's handler returns); implicit ones are recorded.</summary>
        internal static void StartActivity(Activity from, Intent intent, int requestCode)
        {
            if (intent.Component == null)
            {
                Intents.Add(intent);
                Event("intent: " + intent.Describe());
                foreach (var h in IntentHandlers.ToList())
                    if (h(from, intent, requestCode)) return;
                return;
            }
            Post(() => Start(from, intent, requestCode));
        }

        static void Start(Activity from, Intent intent, int requestCode)
        {
            var type = intent.Component;
            App ??= type.Assembly;
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                var i = Stack.FindLastIndex(a => a.GetType() == type && !a.IsFinishing);
                if (i >= 0) foreach (var a in Stack.Skip(i).Reverse().ToList()) Destroy(a);
            }
            var prev = Top;
            if (prev != null && prev.Resumed) prev.DoPause();
            var act = (Activity)Activator.CreateInstance(type);
            act.Intent = intent;
            act.Caller = from; act.RequestCode = requestCode;
            Stack.Add(act);
            act.DoCreate();
            if (!act.IsFinishing) { act.DoStart(); act.DoResume(); }
            if (prev != null && Stack.Contains(prev) && !prev.Stopped) prev.DoStop();
        }

        /// <summary>Finish: the activity leaves the stack (on the main queue); the one below gets its result and comes back.</summary>
        internal static void Finish(Activity act)
        {
            if (act.IsFinishing) return;
            act.IsFinishing = true;
            Post(() =>
            {
                bool wasTop = Stack.LastOrDefault() == act;
                Destroy(act);
                var top = Stack.LastOrDefault();
                if (top == null) { Event("app closed"); return; }
                if (act.Caller == top && act.RequestCode >= 0) top.DoActivityResult(act.RequestCode, act.ResultCode, act.ResultData);
                if (wasTop || !top.Resumed) { if (top.Stopped) top.DoRestart(); if (!top.Resumed) top.DoResume(); }
            });
        }

        static void Destroy(Activity act)
        {
            act.IsFinishing = true;
            if (act.Resumed) act.DoPause();
            if (!act.Stopped) act.DoStop();
            Stack.Remove(act);
            Dialogs.RemoveAll(d => d.Owner == act);
            act.DoDestroy();
        }

        // ---- main thread -----------------------------------------------------------------------

        public static void Post(Action a) => Looper.Post(a);
        public static void PostDelayed(Action a, long ms) => Looper.PostDelayed(a, ms);
    }

    /// <summary>
    /// The main thread: a single-threaded SynchronizationContext with a queue that the device pumps on its own
    /// thread. RunOnUiThread, Handler.Post and await continuations run here; async void methods count as
    /// outstanding work (OperationStarted/OperationCompleted) until they end.
    /// </summary>
    public sealed class MainLooper : SynchronizationContext
    {
        readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();
        readonly object gate = new object();
        int operations;
        int generation;
        /// <summary>Time limit of one pump (HEALTHBOOKING_PUMP_SECONDS, default 20).</summary>
        public TimeSpan Limit = TimeSpan.FromSeconds(double.TryParse(Environment.GetEnvironmentVariable("HEALTHBOOKING_PUMP_SECONDS"), out var s) ? s : 20);

        public int Outstanding { get { lock (gate) return operations + queue.Count; } }

        public void Reset() { lock (gate) { queue.Clear(); operations = 0; generation++; Monitor.PulseAll(gate); } }

        public override void Post(SendOrPostCallback d, object state) { lock (gate) { queue.Enqueue((d, state)); Monitor.PulseAll(gate); } }
        public override void Send(SendOrPostCallback d, object state) { if (Current == this) d(state); else Post(d, state); }
        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() { lock (gate) operations++; }
        public override void OperationCompleted() { lock (gate) { operations--; Monitor.PulseAll(gate); } }

        public void Post(Action a) => Post(_ => a(), null);

        public void PostDelayed(Action a, long ms)
        {
            OperationStarted();
            int gen = generation;
            System.Threading.Tasks.Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, ms))).ContinueWith(_ =>
            {
                if (gen != generation) return;
                Post(a);
                OperationCompleted();
            });
        }

        /// <summary>Runs queued work on the calling thread until nothing is queued or outstanding, or the limit passes. Returns false on timeout.</summary>
        public bool Pump(TimeSpan? limit = null)
        {
            var old = Current;
            SetSynchronizationContext(this);
            var end = DateTime.UtcNow + (limit ?? Limit);
            try
            {
                while (true)
                {
                    (SendOrPostCallback, object) item;
                    lock (gate)
                    {
                        while (queue.Count == 0)
                        {
                            if (operations <= 0) return true;
                            var left = end - DateTime.UtcNow;
                            if (left <= TimeSpan.Zero) return false;
                            Monitor.Wait(gate, left);
                        }
                        item = queue.Dequeue();
                    }
                    try { item.Item1(item.Item2); }
                    catch (Exception e) { Host.Crashes.Add(e); Host.Event("CRASH: " + e.GetType().Name + ": " + e.Message); }
                }
            }
            finally { SetSynchronizationContext(old); }
        }
    }
}
