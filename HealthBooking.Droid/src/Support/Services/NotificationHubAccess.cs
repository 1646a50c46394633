using Android.Content;
using WindowsAzure.Messaging;

namespace HealthBooking.Droid.Support.Services
{
    /// <summary>The app's one Azure notification hub, where the device registers its push token.</summary>
    public static class NotificationHubAccess
    {
        // Placeholders: no real hub or key is named here.
        public const string HubName = "healthbooking";
        public const string ListenConnectionString = "Endpoint=sb://localhost/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=placeholder";

        static NotificationHub hub;

        public static NotificationHub GetInstance(Context context)
        {
            return hub ?? (hub = new NotificationHub(HubName, ListenConnectionString, context));
        }
    }
}
