// The phone's camera and gallery apps: a camera (image capture) or gallery (pick) intent started for a result
// waits until the device's "photo" command answers it with a blank image (a 64x64 white PNG): the camera
// writes it to the file named by MediaStore.ExtraOutput, the gallery returns a file:// URI to it.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Provider;

namespace Stubs
{
    public static partial class Host
    {
        public static readonly byte[] BlankPhoto = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAEAAAABACAIAAAAlC+aJAAAAS0lEQVR42u3PMQ0AAAwDoPo33UrYvQQckD4XAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAQEBAYHLAMpT0sIcNbcEAAAAAElFTkSuQmCC");

        /// <summary>The camera or gallery request waiting for the user's photo (null when none).</summary>
        public static (Activity from, Intent intent, int requestCode)? PendingPhoto;

        [ModuleInitializer]
        internal static void AddPhotoApps()
        {
            OnReset += () => PendingPhoto = null;
            IntentHandlers.Add((from, intent, requestCode) =>
            {
                var target = intent.Extras.Get(Intent.ExtraIntent) as Intent ?? intent;
                if (target.Action != MediaStore.ActionImageCapture && target.Action != Intent.ActionPick || requestCode < 0) return false;
                PendingPhoto = (from, target, requestCode);
                return true;
            });
        }

        /// <summary>Answers the pending camera or gallery request with the blank photo; false if none is pending.</summary>
        public static bool AnswerPhoto()
        {
            if (PendingPhoto is not var (from, intent, requestCode)) return false;
            PendingPhoto = null;
            Intent data = null;
            if (intent.Action == MediaStore.ActionImageCapture)
                File.WriteAllBytes(((Android.Net.Uri)intent.Extras.Get(MediaStore.ExtraOutput)).Path, BlankPhoto);
            else
            {
                var path = Path.Combine(DataFolder, "sdcard", "DCIM", "gallery-" + Guid.NewGuid().ToString("N") + ".png");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, BlankPhoto);
                data = new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(path)));
            }
            Post(() => from.DoActivityResult(requestCode, Result.Ok, data));
            return true;
        }
    }
}
