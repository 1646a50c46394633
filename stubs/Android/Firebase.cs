// Stand-in for Firebase (Firebase.Iid instance id, Firebase.Analytics), WindowsAzure.Messaging's notification hub and
// the Google Play services task they answer through (Android.Gms.Tasks). Push registration and analytics record what
// they are given (Registrations, Logged) and tell the device; nothing leaves the phone.
using System;
using System.Collections.Generic;
using Stubs;

namespace Android.Gms.Tasks
{
    public partial interface IOnSuccessListener { void OnSuccess(Java.Lang.Object result); }

    /// <summary>A task that already has its result: a success listener gets it on the main thread.</summary>
    public partial class Task : Java.Lang.Object
    {
        readonly Java.Lang.Object result;
        public Task(Java.Lang.Object result) { this.result = result; }
        public Task AddOnSuccessListener(IOnSuccessListener listener) { Host.Post(() => listener.OnSuccess(result)); return this; }
    }
}

namespace Firebase.Iid
{
    /// <summary>The instance id: one token a phone (its data folder), kept until the app's data is cleared.</summary>
    public partial class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();
        public Android.Gms.Tasks.Task GetInstanceId()
        {
            var file = System.IO.Path.Combine(Host.DataFolder, "firebase-token");
            if (!System.IO.File.Exists(file)) System.IO.File.WriteAllText(file, Guid.NewGuid().ToString("N"));
            return new Android.Gms.Tasks.Task(new InstanceIdResult(System.IO.File.ReadAllText(file)));
        }
    }

    public partial class InstanceIdResult : Java.Lang.Object
    {
        public InstanceIdResult(string token) { Token = token; }
        public string Token { get; }
    }
}

namespace Firebase.Analytics
{
    public partial class FirebaseAnalytics : Java.Lang.Object
    {
        /// <summary>Every event logged since the host was reset: name and its bundle.</summary>
        public static readonly List<(string Name, Android.OS.Bundle Bundle)> Logged = new List<(string, Android.OS.Bundle)>();
        static FirebaseAnalytics() { Host.OnReset += () => { lock (Logged) Logged.Clear(); }; }
        public static FirebaseAnalytics GetInstance(Android.Content.Context context) => new FirebaseAnalytics();
        public void LogEvent(string name, Android.OS.Bundle bundle) { lock (Logged) Logged.Add((name, bundle)); }
    }
}

namespace WindowsAzure.Messaging
{
    public partial class NotificationHub : Java.Lang.Object
    {
        /// <summary>Every registration made on this phone: the hub's path, the push token and its tags.</summary>
        public static readonly List<(string Hub, string Token, string[] Tags)> Registrations = new List<(string, string, string[])>();
        static NotificationHub() { Host.OnReset += () => { lock (Registrations) Registrations.Clear(); }; }
        readonly string path;
        public NotificationHub(string notificationHubPath, string connectionString, Android.Content.Context context) { path = notificationHubPath; }
        public Registration Register(string pnsHandle, params string[] tags)
        {
            lock (Registrations) Registrations.Add((path, pnsHandle, tags));
            Host.Post(() => Host.Event("push registered: " + string.Join(",", tags)));
            return new Registration { RegistrationId = path + "/" + pnsHandle };
        }
    }

    public partial class Registration : Java.Lang.Object
    {
        public string RegistrationId { get; set; }
    }
}
