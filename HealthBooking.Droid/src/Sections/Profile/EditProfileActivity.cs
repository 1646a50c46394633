/*
 * Lets the active user edit their profile. OnCreate wires the widgets and handlers, then
 * SetupInformationAsync fills the form from UserManager.Instance.ActiveUser and loads the profile
 * photo, either from local storage or by download. A photo change goes through a permission check
 * and a camera-or-gallery choice, and OnActivityResult keeps the resulting thumbnail in
 * profileImageData; country and languages come back from their list activities through the same
 * callback. The values SaveButton_Click sends for gender, languages (as app codes), birthday and
 * image live in fields set by those handlers, not in the text shown on screen. Saving validates
 * every field, builds a UserProfileUpdateRequest, and on success reloads the active user and
 * leaves the screen.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using HealthBooking.BL;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Generic;
using HealthBooking.BL.Models.Profile;
using HealthBooking.BL.Models.Users;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.Droid.Sections.Registration;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.UI.Drawables;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using StringUtils = HealthBooking.Droid.Support.Utils.StringUtils;
using Java.IO;
using Java.Lang;
using System;
using System.Threading.Tasks;
using static Android.Widget.Button;
using static Android.Widget.TextView;
using Activity = Android.App.Activity;
using Environment = Android.OS.Environment;

namespace HealthBooking.Droid.Sections.Profile
{
    /// <summary>
    /// Portrait-only screen; AdjustResize shrinks the form above the keyboard, and StateHidden
    /// keeps the keyboard closed when the screen opens.
    /// </summary>
    [Activity(Label = "EditProfileActivity", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/HealthBooking.Base", WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class EditProfileActivity : AppCompatActivity
    {
        /// <summary>
        /// One dialog instance is reused by the photo download, image capture, gallery pick and
        /// save paths; each path shows it, and its own branch or callback dismisses it.
        /// </summary>
        LoadingDialog loading;
        private CircularImageView userImage;
        private EditText nameEditText, birthdayEditText, countryEditText, languagesEditText;
        private EditText phoneEditText, nifEditText;
        private RadioButton radioButtonMale, radioButtonFemale;
        private TextView nameErrorText, birthdayErrorText, countryErrorText, languagesErrorText;
        private TextView phoneErrorText, nifErrorText;
        /// <summary>
        /// photoDirectory is set in OnCreate only when a camera app exists. photoFile is chosen
        /// fresh for each capture in HandlePhoto and read back in OnActivityResult, so both must
        /// stay set until the camera returns.
        /// </summary>
        private File photoDirectory, photoFile;

        private Gender gender;
        /// <summary>
        /// Holds language app codes, not the display names shown in languagesEditText. It is filled
        /// from the stored user or from LangUtils.GetLanguageAppCode, and stays null while neither
        /// has supplied any.
        /// </summary>
        private string[] languages;
        /// <summary>
        /// The exact birthday is kept apart from the text field, which only shows an age; its Ticks
        /// are the value that gets saved.
        /// </summary>
        private DateTime birthdayDateTime;
        /// <summary>
        /// Bytes of the chosen thumbnail. It is null until a photo is taken or picked, and it is
        /// passed as is to UpdateUserProfile.
        /// </summary>
        private byte[] profileImageData;

        protected async override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_edit_profile);

            // STEP1: get widgets
            userImage = FindViewById<CircularImageView>(Resource.Id.imageUser);
            nameEditText = FindViewById<EditText>(Resource.Id.nameEditText);
            countryEditText = FindViewById<EditText>(Resource.Id.countryEditText);
            languagesEditText = FindViewById<EditText>(Resource.Id.languagesEditText);
            birthdayEditText = FindViewById<EditText>(Resource.Id.birthdayEditText);
            phoneEditText = FindViewById<EditText>(Resource.Id.phoneEditText);
            nifEditText = FindViewById<EditText>(Resource.Id.nifEditText);
            radioButtonMale = FindViewById<RadioButton>(Resource.Id.radioButtonMale);
            radioButtonFemale = FindViewById<RadioButton>(Resource.Id.radioButtonFemale);
            nameErrorText = FindViewById<TextView>(Resource.Id.nameErrorTextView);
            birthdayErrorText = FindViewById<TextView>(Resource.Id.birthdayErrorTextView);
            countryErrorText = FindViewById<TextView>(Resource.Id.countryErrorTextView);
            languagesErrorText = FindViewById<TextView>(Resource.Id.languagesErrorTextView);
            phoneErrorText = FindViewById<TextView>(Resource.Id.phoneErrorTextView);
            nifErrorText = FindViewById<TextView>(Resource.Id.nifErrorTextView);

            var changePwdButton = FindViewById<Button>(Resource.Id.changePasswordButton);
            var closeButton = FindViewById<ImageView>(Resource.Id.closeButton);
            var saveButton = FindViewById<Button>(Resource.Id.saveButton);

            //STEP2: set on click functions
            userImage.Click += UserImage_Click;
            closeButton.Click += CloseButton_Click;
            changePwdButton.Click += ChangePwdButton_Click;
            birthdayEditText.Click += TextView_birthday_Click;
            countryEditText.Click += TextView_country_Click;
            languagesEditText.Click += TextView_languages_Click;
            saveButton.Click += SaveButton_Click;
            radioButtonMale.Click += RadioButtonMale_Click;
            radioButtonFemale.Click += RadioButtonFemale_Click;

            // Error texts
            nameErrorText.Click += ClearErrorText_Click;
            birthdayErrorText.Click += ClearErrorText_Click;
            countryErrorText.Click += ClearErrorText_Click;
            languagesErrorText.Click += ClearErrorText_Click;
            phoneErrorText.Click += ClearErrorText_Click;
            nifErrorText.Click += ClearErrorText_Click;
                                  

            // STEP3: get camera ready
            loading = new LoadingDialog();

            // The pictures directory is created only when some app can handle image capture;
            // otherwise photoDirectory stays null.
            if (CameraUtils.IsThereAnAppToTakePictures(PackageManager))
            {
                photoDirectory = CameraUtils.CreateDirectoryForPictures();
            }

            //Enable native camera usage
            var builder = new StrictMode.VmPolicy.Builder();
            StrictMode.SetVmPolicy(builder.Build());

            //STEP4: load current user info
            await SetupInformationAsync();
        }

        // occurs when the data from CountryListActivity, LanguageListActivity, the camera or the gallery is returned
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // if the result of the activity is Ok
            if (resultCode == Result.Ok)
            {
                // Get the Tag to update the correct Textview (open camera vs gallery)
                switch (requestCode)
                {
                    // No activity result is expected for the permission request code, so it is
                    // ignored.
                    case AppCodes.PERMISSIONS_REQUEST:
                        break;
                    case AppCodes.REQUEST_COUNTRY:
                        // this code means we will update the country textview
                        if (data.HasExtra("CountryName"))
                        {
                            countryEditText.Text = data.GetStringExtra("CountryName");
                        }
                        break;
                    case AppCodes.REQUEST_LANGUAGE:
                        // this code means we will update the languages textview
                        if (data.HasExtra("Languages"))
                        {
                            // LanguageListActivity returns display names. Their codes replace the
                            // whole languages array for saving, while the names themselves are
                            // formatted, joined with a space, for display; for example, two picked
                            // names give a two-entry code array and one spannable string.
                            var languagesPassed = data.GetStringArrayExtra("Languages");
                            SpannableString languagesString;

                            languages = new string[languagesPassed.Length];
                            for (var i = 0; i < languagesPassed.Length; i++)
                            {
                                languages[i] = LangUtils.GetLanguageAppCode(languagesPassed[i]);
                            }

                            languagesString = StringUtils.FormatLanguages(this, languagesPassed, " ");
                            languagesEditText.SetText(languagesString, BufferType.Spannable);
                        }
                        break;
                    case AppCodes.REQUEST_CAMERA:
                        //Take picture
                        loading.Show(SupportFragmentManager, "LoadingDialog");
                        // Broadcasts a media scan for the new JPEG so it shows up in the gallery,
                        // then decodes it scaled to ThumbnailSize.
                        var mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
                        var contentUri = Android.Net.Uri.FromFile(photoFile);
                        mediaScanIntent.SetData(contentUri);
                        SendBroadcast(mediaScanIntent);
                        // A null bitmap leaves both the previous image and profileImageData
                        // unchanged.
                        Bitmap capturedImage = ImageUtils.GetBitmapFromUri(ContentResolver, contentUri, AppUtils.ThumbnailSize, AppUtils.ThumbnailSize);
                        if (capturedImage != null)
                        {
                            userImage.SetImageBitmap(capturedImage);
                            profileImageData = ImageUtils.BitmapToBytes(capturedImage);
                        }
                        loading?.Dismiss();
                        break;
                    case AppCodes.SELECT_FILE:
                        //Search image
                        loading.Show(SupportFragmentManager, "LoadingDialog");
                        // data.Data is the URI the picker returned; its thumbnail bytes replace
                        // any earlier camera or gallery choice.
                        if (data != null)
                        {
                            var selectedImage = ImageUtils.GetBitmapFromUri(ContentResolver, data.Data, AppUtils.ThumbnailSize, AppUtils.ThumbnailSize);
                            userImage.SetImageBitmap(selectedImage);
                            profileImageData = ImageUtils.BitmapToBytes(selectedImage);
                        }
                        loading?.Dismiss();
                        break;
                }
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // The request asked for storage first and camera second, so grantResults indexes 0 and
            // 1 match them. The photo choice opens only when both are granted; otherwise an error
            // dialog explains the camera permission.
            if (requestCode == AppCodes.PERMISSIONS_REQUEST)
            {
                if (grantResults.Length != 0 && grantResults[0] == Permission.Granted && grantResults[1] == Permission.Granted)
                {
                    HandlePhoto();
                }
                else
                {
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.error_title), Resources.GetString(Resource.String.camera_permission_message));
                }
            }
        }

        //METHODS
        private void HandlePhoto()
        {
            // The same string is used for the title and the message. The positive button opens the
            // camera and the negative one opens a gallery picker; both answer through
            // OnActivityResult under their own request codes.
            var alertSheet = new Android.App.AlertDialog.Builder(this);
            alertSheet.SetTitle(Resources.GetString(Resource.String.change_photo_title));
            alertSheet.SetMessage(Resources.GetString(Resource.String.change_photo_title));

            alertSheet.SetPositiveButton(Resources.GetString(Resource.String.change_photo_take), (senderAlert, args) =>
            {
                Intent intent = new Intent(MediaStore.ActionImageCapture);
                // A new GUID for each capture keeps earlier photos from being overwritten.
                // ExtraOutput makes the camera write the full image to this file, which
                // OnActivityResult then reads.
                photoFile = new File(photoDirectory, $"rallanor_{Guid.NewGuid()}.jpg");
                intent.PutExtra(MediaStore.ExtraOutput, Android.Net.Uri.FromFile(photoFile));
                StartActivityForResult(intent, AppCodes.REQUEST_CAMERA);
            });

            alertSheet.SetNegativeButton(Resources.GetString(Resource.String.change_photo_collection), (senderAlert, args) =>
            {
                // The chooser lets the user pick which gallery app to use, and only image MIME
                // types are offered.
                var imageIntent = new Intent(Intent.ActionPick, MediaStore.Images.Media.ExternalContentUri);
                imageIntent.SetType("image/*");
                StartActivityForResult(Intent.CreateChooser(imageIntent, Resources.GetString(Resource.String.change_photo_collection)), AppCodes.SELECT_FILE);
            });
            Dialog dialog = alertSheet.Create();
            dialog.Show();
        }

        /// <summary>
        /// Clicking any error label hides all six; the next save shows again only the ones that
        /// still fail.
        /// </summary>
        private void ClearErrorText_Click(object sender, EventArgs e)
        {
            ClearErrorTexts();
        }

        /// <summary>
        /// Clear all the error texts so that after the user corrects he won't see any errors.
        /// The will still be errors if the error fields have not been corrected.
        /// </summary>
        private void ClearErrorTexts()
        {
            nameErrorText.Visibility = ViewStates.Gone;
            birthdayErrorText.Visibility = ViewStates.Gone;
            countryErrorText.Visibility = ViewStates.Gone;
            languagesErrorText.Visibility = ViewStates.Gone;
            phoneErrorText.Visibility = ViewStates.Gone;
            nifErrorText.Visibility = ViewStates.Gone;
        }

        private async Task SetupInformationAsync()
        {
            // STEP1: Get the user
            User user = UserManager.Instance.ActiveUser;

            // STEP2: filling image, if there is any
            await LoadUserImage();

            // The dial code is looked up in the bundled CountryCodes.json for the stored country
            // and a space is appended. SaveButton_Click strips this same string from the phone
            // text before saving.
            var phonePrefix = FileAccessUtils.GetDialCodeFromJson(Assets, "CountryCodes.json", user.Country) + " ";

            // STEP3: filling user info
            nameEditText.Text = user.Name;
            /// The birthdayDateTime variable is used so that: 1. we save a DateTime value instead of a long one to the database,
            /// 2. We have a DateTime to be edited when the user chooses another date 
            birthdayDateTime = new DateTime(user.Birthday);
            /// The textview shows the age in years, the DateTime has the exact datetime
            birthdayEditText.Text = DateUtils.GetAgeFromDateTime(new DateTime(user.Birthday));
            countryEditText.Text = user.Country;
            phoneEditText.Text = phonePrefix + user.Phonenumber;
            // A missing NIF is shown as empty, so the optional-number check later sees an empty
            // field.
            nifEditText.Text = string.IsNullOrEmpty(user.NIF) ? "" : user.NIF;
            // Saving sends gender, so it starts as the stored one rather than the default.
            gender = user.Gender;

            // An empty stored list shows a placeholder and leaves languages untouched. Otherwise
            // the stored entries are linked with a space, formatted for display, and kept as the
            // codes to save.
            if (user.Languages.Length == 0)
            {
                languagesEditText.Text = Resources.GetString(Resource.String.title_no_languages);
            }
            else
            {
                SpannableString languagesString = StringUtils.FormatLanguages(this, StringUtils.GetLinkedLanguage(user.Languages, " "), " ");
                languagesEditText.SetText(languagesString, BufferType.Spannable);
                languages = user.Languages;
            }
        }

        /// <summary>
        /// Storage is needed for the camera file and Camera for the capture; if either is missing
        /// both are requested together under PERMISSIONS_REQUEST.
        /// </summary>
        private void UserImage_Click(object sender, EventArgs e)
        {
            // before getting the photos verify of the permissions needed are ok
            if (ContextCompat.CheckSelfPermission(this, Manifest.Permission.WriteExternalStorage) == Permission.Denied ||
                     ContextCompat.CheckSelfPermission(this, Manifest.Permission.Camera) == Permission.Denied)
            {
                // Both permissions are requested together even if only one is missing, and the
                // answer arrives in OnRequestPermissionsResult.
                ActivityCompat.RequestPermissions(this, new string[] { Manifest.Permission.WriteExternalStorage, Manifest.Permission.Camera }, AppCodes.PERMISSIONS_REQUEST);
            }
            else
            {
                HandlePhoto();
            }
        }

        private void RadioButtonMale_Click(object sender, EventArgs e)
        {
            gender = Gender.Male;
            // The selection is shown with end-side check icons: each handler fills its own icon
            // and empties the other one, besides setting gender.
            radioButtonMale.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Mipmap.ic_check_circle_8dp, 0);
            radioButtonFemale.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Mipmap.ic_check_empty_circle_8dp, 0);
        }

        private void RadioButtonFemale_Click(object sender, EventArgs e)
        {
            gender = Gender.Female;
            radioButtonFemale.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Mipmap.ic_check_circle_8dp, 0);
            radioButtonMale.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Mipmap.ic_check_empty_circle_8dp, 0);
        }

        private void TextView_languages_Click(object sender, EventArgs e)
        {
            // The picked languages come back in OnActivityResult under REQUEST_LANGUAGE.
            StartActivityForResult(typeof(LanguageListActivity), AppCodes.REQUEST_LANGUAGE);
        }

        private void TextView_country_Click(object sender, EventArgs e)
        {
            // The result comes back under REQUEST_COUNTRY. Only the displayed text changes, and
            // that text is what saving sends.
            StartActivityForResult(typeof(CountryListActivity), AppCodes.REQUEST_COUNTRY);
        }

        // the textview birthday was clicked, so it shows a datepicker so the user can select their birthday
        private void TextView_birthday_Click(object sender, EventArgs e)
        {
            ShowDatePicker();
        }

        private void ChangePwdButton_Click(object sender, EventArgs e)
        {
            // Started without a result, so it is separate from this screen's save.
            StartActivity(typeof(ChangepasswordActivity));
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Leaves without saving, so unsaved edits are dropped.
            OnBackPressed();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            User user = UserManager.Instance.ActiveUser;
            // The prefix is rebuilt from the stored country, not the edited one, so it matches the
            // one SetupInformationAsync prepended. For example, with prefix "+1 ", the text "+1
            // 555" becomes "555".
            var phonePrefix = FileAccessUtils.GetDialCodeFromJson(Assets, "CountryCodes.json", user.Country) + " ";
            var phoneNumber = phoneEditText.Text.Replace(phonePrefix, string.Empty) ;
            // Stays 0 unless the birthday passes both checks. The request is only sent when every
            // check passes, so this 0 is never sent.
            long birthdayLong = 0;
            // Every check runs even after one fails, so all invalid fields show their errors at
            // once; isValid only ever moves from true to false.
            bool isValid = true;

            // Check each input is valid and tell the user where needed
            if (!ValidateFields.MandatoryNameIsValid(nameEditText.Text))
            {
                nameErrorText.Visibility = ViewStates.Visible;
                isValid = false;
            }

            // The birthday label carries two messages: one for an empty field and one for an age
            // that fails MandatoryBirthdayIsValid. The DateTime is converted to ticks only when
            // both checks pass.
            if (!ValidateFields.MandatoryField(birthdayEditText.Text))
            {
                birthdayErrorText.Visibility = ViewStates.Visible;
                birthdayErrorText.Text = this.Resources.GetString(Resource.String.registration_mandatory_field);
                isValid = false;
            }
            else if (!ValidateFields.MandatoryBirthdayIsValid(birthdayDateTime))
            {
                birthdayErrorText.Visibility = ViewStates.Visible;
                birthdayErrorText.Text = this.Resources.GetString(Resource.String.profile_birthday_age_restriction);
                isValid = false;
            }
            else
            {
                birthdayLong = birthdayDateTime.Ticks;
            }

            if (!ValidateFields.MandatoryCountryIsValid(countryEditText.Text))
            {
                countryErrorText.Visibility = ViewStates.Visible;
                isValid = false;
            }

            // The check reads the displayed text, not the languages array.
            if (!ValidateFields.MandatoryLanguagesIsValid(languagesEditText.Text))
            {
                languagesErrorText.Visibility = ViewStates.Visible;
                isValid = false;
            }

            if (!ValidateFields.MandatoryPhoneIsValid(phoneNumber))
            {
                phoneErrorText.Visibility = ViewStates.Visible;
                isValid = false;
            }

            // optional check
            if (!ValidateFields.OptionalNumberIsValid(nifEditText.Text))
            {
                nifErrorText.Visibility = ViewStates.Visible;
                isValid = false;
            }

            // If all fields are valid, send the data to the API and move back to profile page
            if (isValid)
            {

                loading.Show(SupportFragmentManager, "LoadingDialog");
                // Id and Email come from the stored user rather than the form, and gender and
                // languages come from the fields set by the click handlers.
                var request = new UserProfileUpdateRequest(
                    user.Id,
                    user.Email,
                    nameEditText.Text,
                    gender,
                    birthdayLong,
                    countryEditText.Text,
                    languages,
                    phoneNumber,
                    nifEditText.Text,
                    0);

                var onSuccess = new OnResponseSuccessfulDelegate<UserProfileUpdateResponse>(OnUserProfileUpdateSuccess);
                var onError = new OnResponseErrorDelegate(OnUserProfileUpdateError);
                var requestHandler = new RequestHandler<UserProfileUpdateResponse>(onSuccess, onError);

                // profileImageData is null when no new photo was chosen. The outcome arrives
                // through one of the two callbacks, and each of them dismisses the loading dialog.
                UserManager.UpdateUserProfile(profileImageData, new ImageUtils(), request, requestHandler);
            }
        }

        /// <summary>
        /// Only closes the loading dialog; the form keeps its values so saving can be tried again.
        /// </summary>
        private void OnUserProfileUpdateError(RequestError error)
        {
            loading?.Dismiss();
        }

        private void OnUserProfileUpdateSuccess(UserProfileUpdateResponse response)
        {
            loading?.Dismiss();
            // Reloading the active user lets ProfileActivity, which reloads in OnRestart, show the
            // saved data after going back.
            UserManager.Instance.ReloadActiveUser();
            OnBackPressed();
        }

        // Shows the date picker when the birthday field is clicked
        private void ShowDatePicker()
        {
            // The picker opens on today's date, not on the stored birthday.
            DateTime today = DateTime.Today;

            // DatePickerDialog months are zero-based, so in March today.Month 3 is passed as 2.
            DatePickerDialog datePickerDialog = new DatePickerDialog(this, OnDateSet, today.Year,
                                                       today.Month - 1, today.Day);
            datePickerDialog.Show();
        }

        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            // The saved value is replaced before validation, so even an invalid pick overwrites
            // it; SaveButton_Click checks it again.
            birthdayDateTime = e.Date;
            // The age text comes from e.Date passed through DateUtils.ConvertToTimestamp and then
            // back into a DateTime.
            birthdayEditText.Text = DateUtils.GetAgeFromDateTime(new DateTime(DateUtils.ConvertToTimestamp(e.Date)));

            // Errors show immediately. A valid date does not hide an earlier error label; clicking
            // a label or the next save does.
            if (!ValidateFields.MandatoryField(birthdayEditText.Text))
            {
                birthdayErrorText.Visibility = ViewStates.Visible;
                birthdayErrorText.Text = this.Resources.GetString(Resource.String.registration_mandatory_field);
                return;
            }

            if (!ValidateFields.MandatoryBirthdayIsValid(e.Date))
            {
                birthdayErrorText.Visibility = ViewStates.Visible;
                birthdayErrorText.Text = this.Resources.GetString(Resource.String.profile_birthday_age_restriction);
            }
        }

        private async Task LoadUserImage()
        {
            User currentUser = UserManager.Instance.ActiveUser;

            // Without an image reference there is nothing to load, and the default image stays.
            if (!string.IsNullOrEmpty(currentUser.Image))
            {

                // A locally stored photo is used when one exists; the photo is downloaded only
                // when none exists.
                if (!ImageUtils.UserProfilePhotoExists())
                {
                    loading.Show(SupportFragmentManager, "LoadingDialog");

                    var profilePhotoRequest = new ImageDownloadRequest(currentUser.Id);
                    var onUserImageSuccess = new OnResponseSuccessfulDelegate<ImageDownloadResponse>(HandleOnResponseSuccessfulDelegate);
                    var onUserImageError = new OnResponseErrorDelegate(OnGetUserProfileError);
                    var requestHandler = new RequestHandler<ImageDownloadResponse>(onUserImageSuccess, onUserImageError);

                    // On success, HandleOnResponseSuccessfulDelegate ignores the response and
                    // reads the locally stored photo instead.
                    await UserManager.GetProfilePhoto(new ImageUtils(), profilePhotoRequest, requestHandler);
                }
                else
                {
                    Android.Graphics.Bitmap userImageBitmap = ImageUtils.GetStoredUserProfilePhoto();
                    if(userImageBitmap != null)
                         userImage.SetImageBitmap(userImageBitmap);
                }
            }
        }
        /// <summary>
        /// Called after the download; it dismisses the loading dialog shown by LoadUserImage
        /// whether or not a bitmap was found.
        /// </summary>
        private void HandleOnResponseSuccessfulDelegate(ImageDownloadResponse response)
        {
            Android.Graphics.Bitmap userImageBitmap = ImageUtils.GetStoredUserProfilePhoto();
            if (userImageBitmap != null)
            {
                userImage.SetImageBitmap(userImageBitmap);
            }
            loading?.Dismiss();
        }

        /// <summary>
        /// Shows the error code and message, then closes the loading dialog shown before the
        /// download.
        /// </summary>
        private void OnGetUserProfileError(RequestError error)
        {
            ErrorDialog.Show(this, Resources.GetString(Resource.String.error_title), error.ErrorCode + " " + error.Message);
            loading?.Dismiss();
        }
    }
}
