/*
 * Provides two camera helpers: one returns a "CytetiaCamera" folder under the shared public
 * Pictures directory, creating it and any missing parents if it is absent. The other asks the
 * package manager whether any activity can handle an image-capture intent.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Java.IO;

namespace HealthBooking.Droid.Support.Utils
{
    public static class CameraUtils
    {
        public static Java.IO.File CreateDirectoryForPictures()
        {
            Java.IO.File dir =
               new Java.IO.File(
                 Android.OS.Environment.GetExternalStoragePublicDirectory(
                     Android.OS.Environment.DirectoryPictures), "CytetiaCamera");
            if (!dir.Exists())
            {
                dir.Mkdirs();
            }

            return dir;
        }

        public static bool IsThereAnAppToTakePictures(PackageManager packageManager)
        {
            Intent intent = new Intent(Android.Provider.MediaStore.ActionImageCapture);
            IList<ResolveInfo> availableActivities =
                packageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            // A null or empty list means no installed activity resolves the intent with the
            // default category.
            return availableActivities != null && availableActivities.Count > 0;
        }
    }
}
