// Stand-in for Android.App: Activity (lifecycle, back stack, results, permissions through Stubs.Host),
// the [Activity] attribute, Application, Dialog and AlertDialog (shown on the device, answered by its
// "button" command).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Stubs;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public partial class Application : ContextWrapper
    {
        public static Context Context { get; } = new Application();
    }

    public partial class Activity : ContextWrapper
    {
        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; private set; }
        /// <summary>The root of the view tree that SetContentView made.</summary>
        public View ContentView { get; private set; }
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal bool Resumed, Stopped;

        public Application Application => (Application)Android.App.Application.Context;
        public virtual LayoutInflater LayoutInflater => new LayoutInflater(this);
        public virtual string Title { get; set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();

        internal void DoCreate() => OnCreate(null);
        internal void DoStart() { Stopped = false; OnStart(); }
        internal void DoRestart() { OnRestart(); DoStart(); }
        internal void DoResume() { Resumed = true; OnResume(); }
        internal void DoPause() { Resumed = false; OnPause(); }
        internal void DoStop() { Stopped = true; OnStop(); }
        internal void DoDestroy() { IsDestroyed = true; OnDestroy(); }
        internal void DoActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public virtual void SetContentView(int layoutResID) => ContentView = Host.Inflate(this, layoutResID);
        public virtual void SetContentView(View view) => ContentView = view;
        public View FindViewById(int id) => ContentView?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public override void StartActivity(Intent intent) => Host.StartActivity(this, intent, -1);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => Host.StartActivity(this, intent, requestCode);
        public virtual void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);
        public void SetResult([GeneratedEnum] Result resultCode) => ResultCode = resultCode;
        public void SetResult([GeneratedEnum] Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish() => Host.Finish(this);
        /// <summary>Finishes this activity and every one below it in the task.</summary>
        public virtual void FinishAffinity()
        {
            // Task affinity is ignored here: every activity from this one down to the bottom of
            // Host.Stack is finished, topmost first. Android instead stops below this one at any
            // activity of another affinity.
            var i = Host.Stack.IndexOf(this);
            foreach (var a in Host.Stack.Take(i + 1).Reverse().ToList()) Host.Finish(a);
        }
        public void RunOnUiThread(Action action) => Host.Post(action);

        /// <summary>The device answers at once, as the user would: allow, unless the permission is in Host.Denied.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Host.Post(() =>
            {
                var results = permissions.Select(p => Host.Denied.Contains(p) ? Permission.Denied : Permission.Granted).ToArray();
                for (int i = 0; i < permissions.Length; i++) if (results[i] == Permission.Granted) Host.Granted.Add(permissions[i]);
                Host.Event("permissions " + string.Join(",", permissions.Select(p => p.Substring(p.LastIndexOf('.') + 1))) + ": " + string.Join(",", results));
                OnRequestPermissionsResult(requestCode, permissions, results);
            });
        }
        /// <summary>
        /// Always false in this stub, unlike Android, which gives true once the user has denied the
        /// permission without choosing not to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
    }

    public partial class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    /// <summary>A dialog shown over its activity: title, message, an optional view, up to three buttons.</summary>
    public partial class Dialog : Java.Lang.Object
    {
        public Dialog(Context context) { Context = context; Owner = context as Activity ?? Host.Top; }
        public Context Context { get; }
        public Activity Owner { get; }
        public string Title;
        public string Message;
        public View View;
        public bool Cancelable = true;
        /// <summary>The buttons: positive, negative, neutral (text null when absent) and what pressing does.</summary>
        public readonly string[] ButtonTexts = new string[3];
        public readonly EventHandler<DialogClickEventArgs>[] ButtonHandlers = new EventHandler<DialogClickEventArgs>[3];
        public bool IsShowing => Host.Dialogs.Contains(this);
        public event EventHandler DismissEvent;

        public virtual void Show() { if (!IsShowing) Host.Dialogs.Add(this); }
        public virtual void Dismiss() { if (Host.Dialogs.Remove(this)) DismissEvent?.Invoke(this, EventArgs.Empty); }
        public virtual void Cancel() => Dismiss();
        public void SetTitle(string title) => Title = title;
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetContentView(int layoutResID) => View = Host.Inflate(Context, layoutResID);
        public void SetContentView(View view) => View = view;
        public View FindViewById(int id) => View?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>The device's "button positive|negative|neutral": 0, 1, 2.</summary>
        public void Press(int which)
        {
            if (ButtonTexts[which] == null) throw new InvalidOperationException("the dialog has no such button");
            Dismiss();
            ButtonHandlers[which]?.Invoke(this, new DialogClickEventArgs(-1 - which));
        }
    }

    public partial class AlertDialog : Dialog
    {
        public AlertDialog(Context context) : base(context) { }
        public void SetMessage(string message) => Message = message;

        public partial class Builder : Java.Lang.Object
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetTitle(int titleId) => SetTitle(Host.GetString(titleId));
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetMessage(int messageId) => SetMessage(Host.GetString(messageId));
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }
            public Builder SetView(View view) { dialog.View = view; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(0, text, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(1, text, handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(2, text, handler);
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(0, Host.GetString(textId), handler);
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => Button(1, Host.GetString(textId), handler);
            Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler) { dialog.ButtonTexts[which] = text; dialog.ButtonHandlers[which] = handler; return this; }
            /// <summary>
            /// Every Create and Show of one builder gives the same dialog object in this stub,
            /// unlike Android, where each create builds a new dialog.
            /// </summary>
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }
}
