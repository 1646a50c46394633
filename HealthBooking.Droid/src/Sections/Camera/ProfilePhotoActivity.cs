/*
 * Lets the user set a profile photo during registration. On start it shows the active user's
 * existing remote image, and it lets them take a new photo with the camera or pick one from the
 * gallery once camera and storage permissions are granted. The chosen image is scaled to a
 * thumbnail and kept as bytes in profileImageData, which is the only state Next looks at. With
 * bytes present, Next uploads them through UserManager and moves on from the success callback;
 * with none, it moves on directly. Both paths open RegisterPersonalDetailActivity and pass on the
 * DashboardType extra received at start.
 */
using System;
using System.IO;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using HealthBooking.BL.Enum;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Generic;
using HealthBooking.BL.Models.Users;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.Droid.Sections.Registration;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.UI.Drawables;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using Newtonsoft.Json;

namespace HealthBooking.Droid.Sections.Camera
{
    [Activity(Label = "CameraActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class ProfilePhotoActivity : AppCompatActivity
    {
        #region Private Properties

        private LoadingDialog loading;
        private SlotType dashboardType;
        private CircularImageView cameraButton;
        private ImageButton nextButton;
        /// <summary>
        /// Bytes of the image to upload. This is null until a remote image loads or a photo is
        /// taken or picked, and null makes Next skip the upload.
        /// </summary>
        private byte[] profileImageData;

        /// <summary>
        /// Folder for camera captures, set only when CameraUtils reports an app that can take
        /// pictures.
        /// </summary>
        private Java.IO.File photoDirectory;
        /// <summary>
        /// File the camera app is told to write to. It is set in HandlePhoto before the capture
        /// starts and read back in OnActivityResult.
        /// </summary>
        private Java.IO.File photoFile;

        #endregion

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ProfilePhotoLayout);

            cameraButton = FindViewById<CircularImageView>(Resource.Id.takePhoto);
            nextButton = FindViewById<ImageButton>(Resource.Id.button_next);

            ImageButton backButton = FindViewById<ImageButton>(Resource.Id.backButton);

            cameraButton.Click += CameraButton_Click;
            nextButton.Click += NextButton_Click;
            backButton.Click += BackButton_Click;

            if (CameraUtils.IsThereAnAppToTakePictures(PackageManager))
            {
                photoDirectory = CameraUtils.CreateDirectoryForPictures();
            }

            StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();
            StrictMode.SetVmPolicy(builder.Build());

            //DashboardType
            dashboardType = JsonConvert.DeserializeObject<SlotType>(Intent.GetStringExtra("DashboardType"));

            // The dialog wraps the image download below, which runs off the UI thread; the dialog
            // is dismissed when it ends.
            loading = new LoadingDialog();
            loading.Show(SupportFragmentManager, "LoadingDialog");
            User user = UserManager.Instance.ActiveUser;
            // Only image values containing "http" are downloaded. Anything else leaves the camera
            // button with its layout image.
            if (!string.IsNullOrEmpty(user.Image) && user.Image.Contains("http"))
            {
                // The download runs on a worker thread, and awaiting it resumes on the UI thread
                // before the bitmap is set on the button.
                profileImageData = await System.Threading.Tasks.Task.Run(() => ImageUtils.GetImageBytesFromUrl(user.Image));

                if (profileImageData != null)
                {
                    Bitmap bitmap = ImageUtils.GetBitmapFromByteArray(profileImageData);

                    if (bitmap != null)
                    {
                        cameraButton.SetImageBitmap(bitmap);
                    }
                }
            }

            loading?.Dismiss();
        }

        void CameraButton_Click(object sender, EventArgs e)
        {
            // Both storage and camera permission are needed; if either is denied, both are
            // requested together.
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) == Permission.Denied 
                || ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) == Permission.Denied)
            { 
                // The outcome arrives in OnRequestPermissionsResult under the same request code.
                ActivityCompat.RequestPermissions(this, new string[] { Manifest.Permission.WriteExternalStorage, Manifest.Permission.Camera }, AppCodes.PERMISSIONS_REQUEST);
            }
            else
            {
                HandlePhoto();
            }
        }

        async void NextButton_Click(object sender, EventArgs e)
        {
            if (profileImageData != null)
            {
                loading.Show(SupportFragmentManager, "LoadingDialog");
                // The button stays disabled until one of the two upload callbacks runs, so a
                // second tap cannot start another upload.
                nextButton.Enabled = false;

                RequestHandler<ImageUserResponse> handler = new RequestHandler<ImageUserResponse>(OnUserProfileUpdateSuccess, OnUserProfileUpdateError);
                // The result is reported through the handler, to either OnUserProfileUpdateSuccess
                // or OnUserProfileUpdateError.
                await UserManager.UpdateProfilePhoto(profileImageData, new ImageUtils(), handler);
            }
            else
            {
                // With no image chosen, the upload is skipped and the next step opens straight
                // away.
                Intent intentRegisterPersonalDetail = new Intent(Application.Context, typeof(RegisterPersonalDetailActivity));
                intentRegisterPersonalDetail.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));

                StartActivity(intentRegisterPersonalDetail);
            }
        }

        void OnUserProfileUpdateError(RequestError error)
        {
            loading?.Dismiss();

            // An error keeps the user on this screen with the button enabled so Next can be tried
            // again.
            nextButton.Enabled = true;
        }

        void OnUserProfileUpdateSuccess(ImageUserResponse response)
        {
            nextButton.Enabled = true;

            loading?.Dismiss();

            // The active user is reloaded before the next step opens, because that step's
            // LoadStoredProfileData reads UserManager.Instance.ActiveUser.
            UserManager.Instance.ReloadActiveUser();

            Intent intentRegisterPersonalDetail = new Intent(Application.Context, typeof(RegisterPersonalDetailActivity));
            intentRegisterPersonalDetail.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
            StartActivity(intentRegisterPersonalDetail);
        }

        void BackButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == AppCodes.PERMISSIONS_REQUEST)
            {
                // grantResults[1] matches the camera permission, the second entry in the request
                // made in CameraButton_Click.
                if(grantResults.Length > 0 && grantResults[0] == Permission.Granted && grantResults[1] == Permission.Granted)
                {
                    HandlePhoto();
                }
                else
                {
                    // Any denial shows an error dialog and does not open the photo options.
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.app_name), Resources.GetString(Resource.String.cameraPermissionError));
                }
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The camera capture is read from photoFile, not from the
            // intent data, because the camera was told to write there via ExtraOutput. A cancelled
            // capture leaves no file to read.
            if (requestCode == AppCodes.REQUEST_CAMERA && resultCode == Result.Ok)
            {
                loading.Show(SupportFragmentManager, "LoadingDialog");

                // The broadcast asks the media scanner to index the new file so it appears in the
                // gallery.
                Intent mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                Android.Net.Uri contentUri = Android.Net.Uri.FromFile(photoFile);

                mediaScanIntent.SetData(contentUri);
                SendBroadcast(mediaScanIntent);

                // The capture is decoded at ThumbnailSize in both dimensions. Those scaled bytes,
                // not the full-size file, become profileImageData.
                Bitmap bitmap = ImageUtils.GetBitmapFromUri(ContentResolver, contentUri, AppUtils.ThumbnailSize, AppUtils.ThumbnailSize);

                if (bitmap != null)
                {
                    cameraButton.SetImageBitmap(bitmap);
                    profileImageData = ImageUtils.BitmapToBytes(bitmap);
                }

                loading?.Dismiss();

            }
            else if (requestCode == AppCodes.SELECT_FILE)
            {
                loading.Show(SupportFragmentManager, "LoadingDialog");

                // A picked image arrives as data.Data. When data is null, the current image and
                // bytes stay as they were.
                if (data != null)
                {
                    Bitmap bitmap = ImageUtils.GetBitmapFromUri(ContentResolver, data.Data, AppUtils.ThumbnailSize, AppUtils.ThumbnailSize);

                    cameraButton.SetImageBitmap(bitmap);
                    profileImageData = ImageUtils.BitmapToBytes(bitmap);
                }

                loading?.Dismiss();
            }
        }

        /// <summary>
        /// Offers the two image sources in a dialog: the positive button starts the camera and the
        /// negative button opens a gallery picker. Each reports back through OnActivityResult with
        /// its own request code.
        /// </summary>
        void HandlePhoto()
        {
            var options = new Android.App.AlertDialog.Builder(this);

            options.SetTitle(Resources.GetString(Resource.String.photoDialogTitle));
            options.SetMessage(Resources.GetString(Resource.String.photoDialogTitle));

            options.SetPositiveButton(Resources.GetString(Resource.String.photoDialogOptionOne),
                                (senderAlert, args) =>
                                {
                                    Intent intent = new Intent(MediaStore.ActionImageCapture);
                                    // A new Guid in each file name keeps every capture in its own
                                    // file.
                                    photoFile = new Java.IO.File(photoDirectory, string.Format("bada_{0}.jpg", Guid.NewGuid()));
                                    intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(photoFile));
                                    StartActivityForResult(intent, AppCodes.REQUEST_CAMERA);
                                });

            options.SetNegativeButton(Resources.GetString(Resource.String.photoDialogOptionTwo),
                                      (senderAlert, args) =>
                                      {
                                          Intent pickIntent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
                                          // Limits the picker to image MIME types.
                                          pickIntent.SetType("image/*");

                                          StartActivityForResult(Intent.CreateChooser(pickIntent, Resources.GetString(Resource.String.photoDialogOptionTwo)), AppCodes.SELECT_FILE);
                                      });

            Dialog dialog = options.Create();
            dialog.Show();
        }
    }
}
