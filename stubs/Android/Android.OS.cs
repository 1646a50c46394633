// Stand-in for Android.OS: Bundle (a key/value map), Handler and Looper (the main-thread queue of Stubs.Host).
using System;
using System.Collections.Generic;
using Stubs;

namespace Android.OS
{
    public partial class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Bundle() { }
        public void Put(string key, object value) => values[key] = value;
        public object Get(string key) => values.TryGetValue(key, out var v) ? v : null;
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public ICollection<string> KeySet() => values.Keys;
        public bool IsEmpty => values.Count == 0;
        public void Remove(string key) => values.Remove(key);
        public void PutString(string key, string value) => Put(key, value);
        public void PutInt(string key, int value) => Put(key, value);
        public void PutBoolean(string key, bool value) => Put(key, value);
        public void PutLong(string key, long value) => Put(key, value);
        public void PutDouble(string key, double value) => Put(key, value);
        /// <summary>
        /// Any stored value is turned to text, so an int 5 gives "5"; Android's getString gives
        /// null for a value that is not a String.
        /// </summary>
        public string GetString(string key) => Get(key)?.ToString();
        public string GetString(string key, string defaultValue) => GetString(key) ?? defaultValue;
        public int GetInt(string key, int defaultValue = 0) => Get(key) is int i ? i : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => Get(key) is bool b ? b : defaultValue;
        public long GetLong(string key, long defaultValue = 0) => Get(key) is long l ? l : defaultValue;
        public double GetDouble(string key, double defaultValue = 0) => Get(key) is double d ? d : defaultValue;
    }

    public partial class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() => MainLooper;
    }

    /// <summary>Posts to the main-thread queue that the device pumps.</summary>
    public partial class Handler : Java.Lang.Object
    {
        public Handler() { }
        public Handler(Looper looper) { }
        public bool Post(Action action) { Host.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { Host.PostDelayed(action, delayMillis); return true; }
    }

    public enum BuildVersionCodes { M = 23, N = 24, O = 26, P = 28, Q = 29 }

    public static partial class Build
    {
        public static partial class VERSION
        {
            /// <summary>
            /// Fixed at Q (29) here; on Android this is the running device's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }
}
