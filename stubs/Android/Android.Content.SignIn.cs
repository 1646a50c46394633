// Stand-in for the Android.Content, Android.Content.PM, Android.Content.Res, Android.OS, Android.Provider,
// Android.Media and Java.IO members that the profile-photo screen and the app's custom views call: the
// phone's apps that answer an implicit intent (a camera and a gallery), files read through a content
// resolver, the shared pictures folder (<data>/sdcard/Pictures), styled attributes and colour resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Stubs;

namespace Android.Content
{
    public abstract partial class Context
    {
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        /// <summary>Nothing on the phone listens for the app's broadcasts (the media scanner finds nothing to show).</summary>
        public virtual void SendBroadcast(Intent intent) { }
        /// <summary>The layout attributes of a custom view; the app's own attributes are never set in its layouts, so each read gives its default.</summary>
        public TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs) => new TypedArray();
    }

    /// <summary>Opens the file a file:// or content URI names (the device's camera and gallery answer with files).</summary>
    public partial class ContentResolver : Java.Lang.Object
    {
        public static readonly ContentResolver Instance = new ContentResolver();
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(uri.Path);
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags { MatchDefaultOnly = 65536 }

    public partial class ResolveInfo : Java.Lang.Object { public string PackageName; }

    /// <summary>The phone's apps: a camera (image capture), a gallery (pick) and a dialer.</summary>
    public partial class PackageManager : Java.Lang.Object
    {
        public static readonly PackageManager Instance = new PackageManager();
        static readonly Dictionary<string, string> apps = new Dictionary<string, string>
        {
            [Android.Provider.MediaStore.ActionImageCapture] = "com.android.camera",
            [Intent.ActionPick] = "com.android.gallery",
            [Intent.ActionDial] = "com.android.dialer",
        };
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) =>
            intent.Action != null && apps.TryGetValue(intent.Action, out var p) ? new List<ResolveInfo> { new ResolveInfo { PackageName = p } } : new List<ResolveInfo>();
    }
}

namespace Android.Content.Res
{
    public partial class TypedArray : Java.Lang.Object
    {
        public Android.Graphics.Color GetColor(int index, int defValue) => new Android.Graphics.Color(defValue);
        public int GetDimensionPixelSize(int index, int defValue) => defValue;
        public void Recycle() { }
    }
}

namespace Android.Support.V4.Content
{
    public partial class ContextCompat
    {
        /// <summary>A colour resource as ARGB (#RRGGBB is opaque).</summary>
        public static int GetColor(Android.Content.Context context, int id)
        {
            var t = (Host.GetColorText(id) ?? throw new Android.Content.Res.Resources.NotFoundException("colour " + id)).TrimStart('#');
            return unchecked((int)uint.Parse(t.Length == 6 ? "FF" + t : t, NumberStyles.HexNumber));
        }
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        public partial class NotFoundException : Java.Lang.Exception { public NotFoundException(string message) : base(message) { } }
    }
}

namespace Android.OS
{
    /// <summary>The phone's shared storage: a folder "sdcard" in the app's data folder.</summary>
    public static partial class Environment
    {
        public const string DirectoryPictures = "Pictures";
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Path.Combine(Host.DataFolder, "sdcard", type));
    }

    public static partial class StrictMode
    {
        public static void SetVmPolicy(VmPolicy policy) { }
        public partial class VmPolicy : Java.Lang.Object
        {
            public partial class Builder : Java.Lang.Object { public VmPolicy Build() => new VmPolicy(); }
        }
    }
}

namespace Android.Provider
{
    public static partial class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
        public static partial class Images
        {
            public static partial class Media
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }
    }
}

namespace Android.Database
{
    public partial interface ICursor { }
}

namespace Android.Media
{
    /// <summary>EXIF tags of an image file: the device's photos are PNG, which carry none, so each read gives its default.</summary>
    public partial class ExifInterface : Java.Lang.Object
    {
        public const string TagOrientation = "Orientation";
        public ExifInterface(string filename) { if (!File.Exists(filename)) throw new Java.IO.FileNotFoundException(filename); }
        public int GetAttributeInt(string tag, int defaultValue) => defaultValue;
    }
}

namespace Java.IO
{
    public partial class IOException : Java.Lang.Exception { public IOException(string message) : base(message) { } }
    public partial class FileNotFoundException : IOException { public FileNotFoundException(string message) : base(message) { } }

    /// <summary>Writes a file from the start (an existing file is truncated).</summary>
    public partial class FileOutputStream : Java.Lang.Object
    {
        readonly FileStream stream;
        public FileOutputStream(string name)
        {
            try { stream = new FileStream(name, FileMode.Create); }
            catch (System.IO.IOException e) { throw new FileNotFoundException(name + ": " + e.Message); }
            catch (UnauthorizedAccessException e) { throw new FileNotFoundException(name + ": " + e.Message); }
        }
        public void Write(byte[] buffer) => stream.Write(buffer, 0, buffer.Length);
        public override void Dispose() => stream.Dispose();
    }
}

namespace Java.Lang
{
    public partial class Exception
    {
        public void PrintStackTrace() => Console.Error.WriteLine(this);
    }
    public partial class OutOfMemoryError : Exception { }
}
