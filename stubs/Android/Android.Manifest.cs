// Stand-in for the Android.Manifest permission names.
namespace Android
{
    public static partial class Manifest
    {
        public static partial class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string Internet = "android.permission.INTERNET";
            public const string CallPhone = "android.permission.CALL_PHONE";
        }
    }
}
