// Stand-in for Android.Content (Context, Intent and its flags), Android.Content.PM (permissions, orientation)
// and Android.Content.Res (Resources from the app's Resources/values, AssetManager over its Assets folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.OS;
using Stubs;

namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        public virtual Res.Resources Resources => Res.Resources.Instance;
        public virtual Res.AssetManager Assets => Res.AssetManager.Instance;
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual string PackageName => "com.healthbooking.droid";
        public string GetString(int resId) => Host.GetString(resId);
        /// <summary>
        /// This formats with .NET composite placeholders such as {0} through string.Format, unlike
        /// Android, which uses Java format specifiers such as %1$s; a %s text comes back unfilled
        /// here.
        /// </summary>
        public string GetString(int resId, params Java.Lang.Object[] args) => string.Format(Host.GetString(resId), args);
        public virtual void StartActivity(Intent intent) => Host.StartActivity(null, intent, -1);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual PM.Permission CheckSelfPermission(string permission) => Host.Granted.Contains(permission) ? PM.Permission.Granted : PM.Permission.Denied;
    }

    public partial class ContextWrapper : Context { }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x4000000, SingleTop = 0x20000000, ClearTask = 0x8000, NoHistory = 0x40000000 }

    /// <summary>An intent: an explicit class (Component) or an action with data, type and extras.</summary>
    public partial class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionPick = "android.intent.action.PICK";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionCall = "android.intent.action.CALL";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent() { }
        public Intent(Context context, Type type) { Component = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Type Component { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        /// <summary>
        /// Extras is never null in this stub, unlike Android, where getExtras gives null until an
        /// extra has been put.
        /// </summary>
        public Bundle Extras { get; private set; } = new Bundle();

        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri uri) { Data = uri; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent PutExtras(Bundle extras) { foreach (var k in extras.KeySet()) Extras.Put(k, extras.Get(k)); return this; }
        public Intent PutExtra(string name, string value) { Extras.Put(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { Extras.Put(name, value); return this; }
        public Intent PutExtra(string name, int value) { Extras.Put(name, value); return this; }
        public Intent PutExtra(string name, long value) { Extras.Put(name, value); return this; }
        public Intent PutExtra(string name, double value) { Extras.Put(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Extras.Put(name, value); return this; }
        public Intent PutExtra(string name, Java.Lang.Object value) { Extras.Put(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { Extras.Put(name, value); return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { Extras.Put(name, value); return this; }
        public bool HasExtra(string name) => Extras.ContainsKey(name);
        public string GetStringExtra(string name) => Extras.GetString(name);
        public string[] GetStringArrayExtra(string name) => Extras.Get(name) as string[];
        public IList<string> GetStringArrayListExtra(string name) => Extras.Get(name) as IList<string>;
        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);
        public long GetLongExtra(string name, long defaultValue) => Extras.Get(name) is long l ? l : defaultValue;
        public double GetDoubleExtra(string name, double defaultValue) => Extras.Get(name) is double d ? d : defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras.GetBoolean(name, defaultValue);
        public Bundle GetBundleExtra(string name) => Extras.Get(name) as Bundle;

        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

        /// <summary>One line for the device: the class or action, data, type and extras.</summary>
        public string Describe()
        {
            var t = Extras.Get(ExtraIntent) is Intent inner ? inner.Describe() + " (chooser)" : Component?.Name ?? Action;
            if (Extras.Get(ExtraIntent) is Intent) return t;
            if (Data != null) t += " " + Data;
            if (Type != null) t += " type=" + Type;
            foreach (var k in Extras.KeySet()) t += " " + k.Replace("android.intent.extra.", "") + "=" + Show(Extras.Get(k));
            return t;
        }
        static string Show(object v) => v is System.Collections.IEnumerable e && !(v is string) ? "[" + string.Join(",", e.Cast<object>()) + "]" : v?.ToString();
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, Sensor = 4, Nosensor = 5, Locked = 14 }
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024, KeyboardHidden = 32 }
}

namespace Android.Content.Res
{
    /// <summary>The app's resources: strings, arrays and colours from Resources/values.</summary>
    public partial class Resources : Java.Lang.Object
    {
        public static readonly Resources Instance = new Resources();
        public string GetString(int id) => Host.GetString(id);
        public string GetString(int id, params Java.Lang.Object[] args) => string.Format(Host.GetString(id), args);
        public string[] GetStringArray(int id) => Host.GetStringArray(id);
        public string GetText(int id) => Host.GetString(id);
    }

    /// <summary>Opens files of HealthBooking.Droid/Assets.</summary>
    public partial class AssetManager : Java.Lang.Object
    {
        public static readonly AssetManager Instance = new AssetManager();
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Host.AppFolder, "Assets", fileName));
        public string[] List(string path) => Directory.GetFiles(Path.Combine(Host.AppFolder, "Assets", path)).Select(Path.GetFileName).ToArray();
    }
}

namespace Android.Net
{
    public partial class Uri : Java.Lang.Object
    {
        readonly string text;
        protected Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public string Path => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? u.LocalPath : text;
        public string Scheme => text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null;
        public override string ToString() => text;
    }
}

namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = path; }
        public File(File dir, string name) { AbsolutePath = System.IO.Path.Combine(dir.AbsolutePath, name); }
        public File(string dir, string name) { AbsolutePath = System.IO.Path.Combine(dir, name); }
        public string AbsolutePath { get; }
        public string Path => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || Directory.Exists(AbsolutePath);
        /// <summary>
        /// This stub always returns true, unlike java.io.File.mkdirs, which returns false when the
        /// directory already exists or could not be created.
        /// </summary>
        public bool Mkdirs() { Directory.CreateDirectory(AbsolutePath); return true; }
        public override string ToString() => AbsolutePath;
    }
}
