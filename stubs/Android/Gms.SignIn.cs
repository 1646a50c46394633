// Stand-in for Google sign-in (Android.Gms.Auth.Api, Android.Gms.Auth.Api.SignIn, Android.Gms.Common,
// Android.Gms.Common.Apis) and for Plugin.FacebookClient. Each sign-in returns the account named by its
// setting, HEALTHBOOKING_GOOGLE_ACCOUNT / HEALTHBOOKING_FACEBOOK_ACCOUNT = "id,email,name[,picture address]"
// (the picture as Google's PhotoUrl and the Graph answer's picture.data.url); unset, the user cancels. The
// Google sign-in screen is an implicit intent that the stand-in answers at once.
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Auth.Api.SignIn;
using Android.Gms.Common.Apis;
using Newtonsoft.Json;
using Stubs;

namespace Stubs
{
    static class SignInAccounts
    {
        /// <summary>(id, email, name[, picture address]) from the setting, or null when unset (the user cancels).</summary>
        public static string[] Get(string setting)
        {
            var p = Environment.GetEnvironmentVariable(setting)?.Split(',').Select(s => s.Trim()).ToArray();
            return p != null && p.Length is 3 or 4 ? p : null;
        }

        [ModuleInitializer]
        internal static void AnswerGoogleSignIn() => Host.IntentHandlers.Add((from, intent, requestCode) =>
        {
            if (intent.Action != Android.Gms.Auth.Api.Auth.SignInAction) return false;
            var a = Get("HEALTHBOOKING_GOOGLE_ACCOUNT");
            var data = new Intent();
            if (a != null) data.PutExtra("googleSignInAccount", new GoogleSignInAccount { Id = a[0], Email = a[1], DisplayName = a[2], PhotoUrl = a.Length > 3 ? Android.Net.Uri.Parse(a[3]) : null });
            Host.Post(() => from.DoActivityResult(requestCode, a != null ? Result.Ok : Result.Canceled, data));
            return true;
        });
    }
}

namespace Android.Gms.Common
{
    public partial class ConnectionResult : Java.Lang.Object { public string ErrorMessage { get; set; } }
}

namespace Android.Gms.Common.Apis
{
    public partial class Api : Java.Lang.Object { }

    public partial class GoogleApiClient : Java.Lang.Object
    {
        public partial interface IOnConnectionFailedListener { void OnConnectionFailed(Android.Gms.Common.ConnectionResult result); }

        public partial class Builder : Java.Lang.Object
        {
            /// <summary>
            /// The builder ignores the context, activity, listener and APIs it is given, and Build
            /// returns a bare client, unlike Google Play services, which connects that client to
            /// the sign-in service. Here nothing connects, so the connection-failure listener is
            /// never called.
            /// </summary>
            public Builder(Context context) { }
            public Builder EnableAutoManage(Android.Support.V4.App.FragmentActivity activity, IOnConnectionFailedListener listener) => this;
            public Builder AddApi(Api api, Java.Lang.Object options) => this;
            public GoogleApiClient Build() => new GoogleApiClient();
        }
    }
}

namespace Android.Gms.Auth.Api
{
    public static partial class Auth
    {
        internal const string SignInAction = "com.google.android.gms.auth.GOOGLE_SIGN_IN";
        public static readonly Android.Gms.Common.Apis.Api GOOGLE_SIGN_IN_API = new Android.Gms.Common.Apis.Api();
        public static readonly GoogleSignInApi GoogleSignInApi = new GoogleSignInApi();
    }
}

namespace Android.Gms.Auth.Api.SignIn
{
    public partial class GoogleSignInApi : Java.Lang.Object
    {
        public Intent GetSignInIntent(GoogleApiClient client) => new Intent(Auth.SignInAction);
        public GoogleSignInResult GetSignInResultFromIntent(Intent data) => new GoogleSignInResult(data?.Extras.Get("googleSignInAccount") as GoogleSignInAccount);
    }

    public partial class GoogleSignInOptions : Java.Lang.Object
    {
        public static readonly GoogleSignInOptions DefaultSignIn = new GoogleSignInOptions();
        public partial class Builder : Java.Lang.Object
        {
            /// <summary>
            /// The options builder ignores the options it copies, and RequestEmail asks for
            /// nothing, unlike Google's, where the e-mail is returned only when requested. Here the
            /// account's e-mail comes from the setting either way.
            /// </summary>
            public Builder(GoogleSignInOptions options) { }
            public Builder RequestEmail() => this;
            public GoogleSignInOptions Build() => new GoogleSignInOptions();
        }
    }

    public partial class GoogleSignInAccount : Java.Lang.Object
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string DisplayName { get; set; }
        public Android.Net.Uri PhotoUrl { get; set; }
    }

    public partial class GoogleSignInResult : Java.Lang.Object
    {
        public GoogleSignInResult(GoogleSignInAccount account) { SignInAccount = account; }
        public bool IsSuccess => SignInAccount != null;
        public GoogleSignInAccount SignInAccount { get; }
    }
}

namespace Plugin.FacebookClient
{
    public enum FacebookActionStatus { Canceled, Unauthorized, Completed, Error }

    public partial class FacebookResponse<T>
    {
        public FacebookResponse(FacebookActionStatus status, T data, string message = null) { Status = status; Data = data; Message = message; }
        public FacebookActionStatus Status { get; }
        public T Data { get; }
        public string Message { get; }
    }

    public static partial class FacebookClientManager
    {
        public static void Initialize(Activity activity) { }
        public static void OnActivityResult(int requestCode, Result resultCode, Intent intent) { }
    }

    public partial interface IFacebookClient
    {
        Task<FacebookResponse<string>> RequestUserDataAsync(string[] fields, string[] permissions);
        void Logout();
    }

    public static partial class CrossFacebookClient
    {
        public static IFacebookClient Current { get; } = new Client();

        class Client : IFacebookClient
        {
            /// <summary>The Graph answer for the account: its id, and the e-mail, name and picture when asked (a silhouette when the account has none).</summary>
            public Task<FacebookResponse<string>> RequestUserDataAsync(string[] fields, string[] permissions)
            {
                var a = SignInAccounts.Get("HEALTHBOOKING_FACEBOOK_ACCOUNT");
                if (a == null) return Task.FromResult(new FacebookResponse<string>(FacebookActionStatus.Canceled, null, "User cancelled login"));
                var user = new System.Collections.Generic.Dictionary<string, object> { ["id"] = a[0] };
                if (fields.Contains("email")) user["email"] = a[1];
                if (fields.Contains("name")) user["name"] = a[2];
                if (fields.Any(f => f.StartsWith("picture"))) user["picture"] = new { data = new { height = 0, width = 0, is_silhouette = a.Length < 4, url = a.ElementAtOrDefault(3) ?? "" } };
                return Task.FromResult(new FacebookResponse<string>(FacebookActionStatus.Completed, JsonConvert.SerializeObject(user)));
            }

            /// <summary>The stand-in keeps no session: the next request asks the setting again.</summary>
            public void Logout() { }
        }
    }
}
