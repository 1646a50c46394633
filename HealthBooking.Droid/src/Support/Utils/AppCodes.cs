/*
 * Holds the request codes that tie results back to their requests. The values run from 100 to 116
 * with no repeats, so results can be told apart.
 */
namespace HealthBooking.Droid.Support.Utils
{
    public static class AppCodes
    {
        public const int REQUEST_CAMERA = 100;
        public const int SELECT_FILE = 101;
        public const int PERMISSIONS_REQUEST = 102;
        public const int REQUEST_COUNTRY = 103;
        public const int REQUEST_LANGUAGE = 104;
        public const int GOOGLE_SIGN_IN = 105;
        /// <summary>
        /// HomeActivity and SOSActivity both use this code, and each checks it in its own
        /// OnRequestPermissionsResult.
        /// </summary>
        public const int REQUEST_LOCATION = 106;
        public const int REQUEST_AUTOCOMPLETE = 107;
        public const int REQUEST_SPECIALIZATION = 108;
        public const int REQUEST_DATE = 109;
        public const int REQUEST_FILTER = 110;
        public const int REQUEST_DROP_IN = 111;
        public const int REQUEST_CONFIRMATION_BOOKING = 112;
        public const int REQUEST_CONFIRMED_BOOKING = 113;
        public const int REQUEST_APPOINTMENT_DETAIL = 114;
        public const int REQUEST_APPOINTMENT_CANCEL = 115;
        public const int REQUEST_ADDRESS_BOOKING = 116;
    }
}
