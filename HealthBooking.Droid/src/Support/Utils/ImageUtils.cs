/*
 * Loads, stores and prepares bitmaps for the app. Remote images are downloaded as bytes and then
 * decoded. The profile photo lives at one fixed path, which the save, read, exists and delete
 * methods each recompute through GetProfilePhotoPath. Images picked through a content URI are
 * decoded twice, first for bounds and then downsampled, before their EXIF orientation is applied.
 * Map-marker bitmaps are rendered from a view after an optional profile image is loaded into it,
 * and failures are mostly logged and reported as null or false.
 */
using System;
using System.IO;
using Java.IO;
using Java.Lang;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Media;
using Android.Graphics;
using Android.Content;
using AUri = Android.Net.Uri;
using Exception = Java.Lang.Exception;
using Android.Net;
using Android.OS;
using System.Net;
using HealthBooking.Utilities;
using HealthBooking.BL;
using Android.Util;

namespace HealthBooking.Droid.Support.Utils
{
    public class ImageUtils : IProfilePhotoNativeHelper
    {
        /// <summary>
        /// Returns null for a null or empty URL, for an empty download, or for any exception.
        /// DownloadData blocks the calling thread until the whole body has arrived.
        /// </summary>
        public static byte[] GetImageBytesFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            try
            {
                using (WebClient webClient = new WebClient())
                {
                    byte[] imageBytes = webClient.DownloadData(url);

                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        return imageBytes;
                    }
                }
            }
            catch (System.Exception e)
            {
                Log.Error("ImageUtils", e.StackTrace);

                return null;
            }

            return null;
        }

        /// <summary>
        /// A failed download or decode is logged at debug level and yields null. DecodeByteArray
        /// also returns null for bytes that aren't a decodable image.
        /// </summary>
        public static Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            try
            {
                byte[] imageBytes = GetImageBytesFromUrl(url);

                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = GetBitmapFromByteArray(imageBytes);
                }
            }
            catch (System.Exception e)
            {
                Log.Debug("ImageUtils", e.StackTrace);
            }

            return imageBitmap;
        }

        /// <summary>
        /// Reads data.Length, so data must not be null; both callers in this class check for null
        /// first.
        /// </summary>
        public static Bitmap GetBitmapFromByteArray(byte[] data)
        {
            return BitmapFactory.DecodeByteArray(data, 0, data.Length);
        }

        /// <summary>
        /// On success returns the stored file's path, otherwise a fixed message string, so the
        /// failure result is text and not a path.
        /// </summary>
        public string StoreProfilePicture(byte[] photo)
        {
            if (SaveProfilePhoto(photo))
            {
                return GetProfilePhotoPath();
            }

            return "Impossible to store profile image";
        }

        /// <summary>
        /// Combines the Personal special folder with the file name from AppUtils, so every
        /// profile-photo method here points at the same file.
        /// </summary>
        public static string GetProfilePhotoPath()
        {
            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);

            return Path.Combine(path, AppUtils.ProfileImageFilename);
        }

        /// <summary>
        /// Checking for the file first makes this a no-op when no photo has been saved.
        /// </summary>
        public static void DeleteProfileImage()
        {
            string filename = GetProfilePhotoPath();

            if (System.IO.File.Exists(filename))
            {
                System.IO.File.Delete(filename);
            }
        }

        public static bool UserProfilePhotoExists()
        {
            return System.IO.File.Exists(GetProfilePhotoPath());
        }

        /// <summary>
        /// ReadAllBytes throws when the file is missing, and the catch turns that into null. An
        /// undecodable file also yields null from DecodeByteArray.
        /// </summary>
        public static Bitmap GetStoredUserProfilePhoto()
        {
            try
            {
                string profilePhotoPath = GetProfilePhotoPath();

                byte[] profilePhotoBytes = System.IO.File.ReadAllBytes(profilePhotoPath);

                if (profilePhotoBytes == null)
                {
                    return null;
                }

                return GetBitmapFromByteArray(profilePhotoBytes);
            }
            catch (System.Exception e)
            {
                Log.Error("ImageUtils", e.Message);

                return null;
            }
        }

        /// <summary>
        /// Overwrites any existing photo at the fixed path. Only Java.Lang.Exception is caught
        /// here, and that case returns false.
        /// </summary>
        public static bool SaveProfilePhoto(byte[] photo)
        {
            try
            {
                string profilePhotoPath = GetProfilePhotoPath();

                using (var imageFileOutputStream = new FileOutputStream(profilePhotoPath))
                {
                    imageFileOutputStream.Write(photo);
                }
                
                return true;
            }
            catch (Java.Lang.Exception _)
            {
                return false;
            }
        }

        public static byte[] BitmapToBytes(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return null;
            }

            byte[] res;

            // Compress image
            using (MemoryStream stream = new MemoryStream())
            {
                // PNG is lossless, so the encoder ignores the quality argument of 0.
                bitmap.Compress(Bitmap.CompressFormat.Png, 0, stream);

                res = stream.ToArray();
            }

            return res;
        }

        /// <summary>
        /// Two streams are opened because the bounds-only decode consumes the first one. The second
        /// decode uses the computed sample size and InMutable so the result can be edited.
        /// </summary>
        public static Bitmap GetBitmapFromUri(ContentResolver cr, AUri imageUri, int reqWidth, int reqHeight)
        {
            // First decode with inJustDecodeBounds=true to check dimensions
            var openInputStream = cr.OpenInputStream(imageUri);

            BitmapFactory.Options options = new BitmapFactory.Options();
            options.InJustDecodeBounds = true;

            BitmapFactory.DecodeStream(openInputStream, null, options);

            openInputStream.Close();

            // BitmapFactory leaves OutWidth and OutHeight at -1 when it can't read the image
            // header, so null is returned before any full decode.
            if (options.OutWidth == -1 || options.OutHeight == -1)
                return null;

            // Calculate inSampleSize
            BitmapFactory.Options options2 = new BitmapFactory.Options();
            // The sample size is computed from the first options, which hold the measured
            // dimensions.
            options2.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);
            options2.InMutable = true;

            openInputStream = cr.OpenInputStream(imageUri);
            Bitmap bitmap = BitmapFactory.DecodeStream(openInputStream, null, options2);

            openInputStream.Close();

            // The URI's path string is handed to RotateBitmap, which reads the EXIF orientation
            // from that path.
            return RotateBitmap(imageUri.Path, bitmap);
        }

        /// <summary>
        /// Returns the largest power of two that keeps both the sampled height and width at or
        /// above the requested size. For a 4000x3000 image and a 1000x750 request, halves are 2000
        /// and 1500. The sample goes 1 to 2 (1500&gt;=750, 2000&gt;=1000), then 2 to 4
        /// (750&gt;=750, 1000&gt;=1000), and stops at 4 because 375&lt;750, so the decode gives
        /// 1000x750.
        /// </summary>
        public static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            int height = options.OutHeight;
            int width = options.OutWidth;
            int inSampleSize = 1;

            // Images already within the requested size keep a sample size of 1, meaning no
            // downsampling.
            if (height > reqHeight || width > reqWidth)
            {
                int halfHeight = height / 2;
                int halfWidth = width / 2;

                // Double inSampleSize while both halved dimensions stay at least
                // as large as the requested height and width.
                while (halfHeight / inSampleSize >= reqHeight && halfWidth / inSampleSize >= reqWidth)
                {
                    inSampleSize *= 2;
                }
            }

            return inSampleSize;
        }

        /// <summary>
        /// The profile image download here is synchronous, so it blocks the caller for as long as
        /// the fetch takes.
        /// </summary>
        public static Bitmap GetMarkerBitmapFromView(View customMarkerView, string profileImageUrl)
        {
            // Load profile image
            if (!string.IsNullOrEmpty(profileImageUrl))
            {
                var profileImageView = customMarkerView.FindViewById<ImageView>(Resource.Id.ivMarkerProfileImage);

                var bitmap =
                    GetImageBitmapFromUrl(profileImageUrl);

                // If no bitmap is obtained, the image view keeps whatever the layout already
                // shows.
                if (bitmap != null)
                {
                    profileImageView.SetImageBitmap(bitmap);
                }
            }

            // Measure(0, 0) passes unspecified specs, so the view takes its content size. Layout
            // must run before Draw, or the view has no bounds to draw into.
            customMarkerView.Measure(0, 0);
            customMarkerView.Layout(0, 0, customMarkerView.MeasuredWidth, customMarkerView.MeasuredHeight);
            customMarkerView.BuildDrawingCache();

            var bitmapResult = Bitmap.CreateBitmap(customMarkerView.MeasuredWidth, customMarkerView.MeasuredHeight, Bitmap.Config.Argb8888);

            var canvas = new Canvas(bitmapResult);
            customMarkerView.Draw(canvas);

            return bitmapResult;
        }

        /// <summary>
        /// Maps EXIF orientation values 2 to 8 to the matrix that undoes the stored transform; 1 or
        /// any other value returns the input unchanged. On success the source bitmap is recycled,
        /// so callers must use only the returned bitmap. If creating the copy runs out of memory,
        /// or the EXIF can't be read, the original bitmap is returned.
        /// </summary>
        public static Bitmap RotateBitmap(string src, Bitmap bitmap)
        {
            try
            {
                int orientation = GetExifOrientation(src);

                if (orientation == 1)
                {
                    return bitmap;
                }

                Matrix matrix = new Matrix();
                switch (orientation)
                {
                    // 2: mirrored horizontally.
                    case 2:
                        matrix.SetScale(-1, 1);
                        break;
                    // 3: upside down.
                    case 3:
                        matrix.SetRotate(180);
                        break;
                    // 4: flipped vertically, undone as a 180° rotation followed by a horizontal
                    // mirror.
                    case 4:
                        matrix.SetRotate(180);
                        matrix.PostScale(-1, 1);
                        break;
                    // 5: transposed, undone as a 90° rotation followed by a mirror.
                    case 5:
                        matrix.SetRotate(90);
                        matrix.PostScale(-1, 1);
                        break;
                    // 6: needs a 90° clockwise turn.
                    case 6:
                        matrix.SetRotate(90);
                        break;
                    // 7: transverse, undone as a -90° rotation followed by a mirror.
                    case 7:
                        matrix.SetRotate(-90);
                        matrix.PostScale(-1, 1);
                        break;
                    // 8: needs a 90° counter-clockwise turn.
                    case 8:
                        matrix.SetRotate(-90);
                        break;
                    default:
                        return bitmap;
                }
                try
                {
                    Bitmap oriented = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                    bitmap.Recycle();
                    return oriented;
                }catch(Java.Lang.OutOfMemoryError e)
                {
                    e.PrintStackTrace();
                    return bitmap;
                }
            }
            catch (Java.IO.IOException e)
            {
                e.PrintStackTrace();
            }
            return bitmap;
        }

        /// <summary>
        /// Falls back to 1 (normal orientation) when the tag is absent.
        /// </summary>
        private static int GetExifOrientation(string src)
        {
            int orientation = 1;
            ExifInterface exif = new ExifInterface(src);
            return exif.GetAttributeInt(ExifInterface.TagOrientation, orientation);
        }
    }
}
