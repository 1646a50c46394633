/*
 * Collects the country, spoken languages, phone number and an optional NIF during registration,
 * then saves them on the active user and sends a profile update. Country and languages come back
 * from CountryListActivity and LanguageListActivity through OnActivityResult. The country's dial
 * code is looked up in the CountryCodes.json asset and kept as a prefix in the phone field.
 * HandleNext validates the fields, stores the details locally, submits the request and disables
 * Next until one of the two callbacks runs. On success it opens the dashboard with the
 * DashboardType this screen was started with and closes the activities below it in the task.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Firebase.Analytics;
using HealthBooking.BL.Enum;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Profile;
using HealthBooking.BL.Models.Users;
using HealthBooking.DAL;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.Droid.Sections.Dashboard;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using StringUtils = HealthBooking.Droid.Support.Utils.StringUtils;
using Newtonsoft.Json;
using Android.Support.V7.App;

namespace HealthBooking.Droid.Sections.Registration
{
    [Activity(
        Label = "RegisterOtherDetailActivity",
        Theme = "@style/HealthBooking.Base",
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class RegisterOtherDetailActivity : AppCompatActivity
    {
        /// <summary>
        /// Deserialized from the incoming "DashboardType" extra and passed on unchanged to the
        /// dashboard after a successful update.
        /// </summary>
        private SlotType dashboardType;
        private TextView textView_country;
        private TextView textView_countryError;
        private TextView textView_languages;
        private TextView textView_languagesError;
        private EditText editText_Phone;
        private TextView textView_PhoneError;
        private EditText editText_NIF;
        private TextView textView_NIFError;
        private ImageButton nextButton;
        private LoadingDialog loading;
        /// <summary>
        /// Last text the phone formatter wrote. Comparing against it lets AfterTextChanged skip the
        /// change it caused itself.
        /// </summary>
        string phoneText = string.Empty;
        /// <summary>
        /// App language codes converted from the names the language picker returned. These codes
        /// are sent with the profile, while the text view shows the names. The field stays null
        /// until the picker returns a result.
        /// </summary>
        private string[] languages;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_other_details);

            textView_country = FindViewById<TextView>(Resource.Id.textView_countryEditText);
            textView_countryError = FindViewById<TextView>(Resource.Id.textView_countryError);
            textView_languages = FindViewById<TextView>(Resource.Id.textView_languagesEditText);
            textView_languagesError = FindViewById<TextView>(Resource.Id.textView_languagesError);
            editText_Phone = FindViewById<EditText>(Resource.Id.phoneEditText);
            textView_PhoneError = FindViewById<TextView>(Resource.Id.textView_PhoneError);
            editText_NIF = FindViewById<EditText>(Resource.Id.nifEditText);
            textView_NIFError = FindViewById<TextView>(Resource.Id.textView_NIFError);
            var cancelButton = FindViewById<ImageButton>(Resource.Id.cancelImageButton);
            nextButton = FindViewById<ImageButton>(Resource.Id.nextImageButton);

            textView_country.Click += TextView_Country_Click;
            textView_languages.Click += TextView_Languages_Click;
            editText_Phone.Click += EditText_Phone_Click;
            editText_Phone.AfterTextChanged += EditText_Phone_AfterTextChanged;
            editText_NIF.Click += EditText_NIF_Click;
            cancelButton.Click += BackButton_Click;
            nextButton.Click += NextButton_Click;

            dashboardType = JsonConvert.DeserializeObject<SlotType>(Intent.GetStringExtra("DashboardType"));
            loading = new LoadingDialog();
        }

        private void TextView_Country_Click(object sender, EventArgs e)
        {
            // Every picker or field tap hides all four error labels, so errors left by a failed
            // Next disappear once the user starts correcting.
            textView_countryError.Visibility = ViewStates.Gone;
            textView_languagesError.Visibility = ViewStates.Gone;
            textView_PhoneError.Visibility = ViewStates.Gone;
            textView_NIFError.Visibility = ViewStates.Gone;

            var intent = new Intent(this, typeof(CountryListActivity));
            // Matched in OnActivityResult to read "CountryName".
            StartActivityForResult(intent, AppCodes.REQUEST_COUNTRY);
        }

        private void TextView_Languages_Click(object sender, EventArgs e)
        {
            textView_countryError.Visibility = ViewStates.Gone;
            textView_languagesError.Visibility = ViewStates.Gone;
            textView_PhoneError.Visibility = ViewStates.Gone;
            textView_NIFError.Visibility = ViewStates.Gone;

            var intent = new Intent(this, typeof(LanguageListActivity));
            // Matched in OnActivityResult to read "Languages".
            StartActivityForResult(intent, AppCodes.REQUEST_LANGUAGE);
        }

        private void EditText_Phone_Click(object sender, EventArgs e)
        {
            textView_countryError.Visibility = ViewStates.Gone;
            textView_languagesError.Visibility = ViewStates.Gone;
            textView_PhoneError.Visibility = ViewStates.Gone;
            textView_NIFError.Visibility = ViewStates.Gone;
        }

        private void EditText_Phone_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Setting editText_Phone.Text below raises this event again. The comparison with
            // phoneText stops that second pass from formatting again, which would otherwise repeat
            // endlessly.
            if (!phoneText.Equals(editText_Phone.Text))
            {
                var filteredCountryCode = FileAccessUtils.GetDialCodeFromJson(Assets, "CountryCodes.json", textView_country.Text);
                phoneText = editText_Phone.Text;
                // Strips the "code + space" prefix to get the typed digits, then rebuilds the text
                // so the prefix is present. With dial code "+44", the text "+44 7" gives "7" and
                // is written back as "+44 7". If the user deletes the space, "+44" equals the code
                // and becomes "+44 " again.
                phoneText = phoneText.Replace(filteredCountryCode + " ", string.Empty);

                if (string.IsNullOrEmpty(phoneText) || phoneText.Equals(filteredCountryCode))
                    phoneText = filteredCountryCode + " ";
                else
                    phoneText = filteredCountryCode + " " + phoneText;

                editText_Phone.Text = phoneText;
                // Puts the cursor at the end after the text is replaced, so typing continues after
                // the number.
                editText_Phone.SetSelection(editText_Phone.Text.Length);
            }
        }

        private void EditText_NIF_Click(object sender, EventArgs e)
        {
            textView_countryError.Visibility = ViewStates.Gone;
            textView_languagesError.Visibility = ViewStates.Gone;
            textView_PhoneError.Visibility = ViewStates.Gone;
            textView_NIFError.Visibility = ViewStates.Gone;
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }


        private void NextButton_Click(object sender, EventArgs e)
        {
            HandleNext();
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only OK results are handled; a cancelled picker leaves the fields as they were.
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case AppCodes.REQUEST_COUNTRY:
                        if (data.HasExtra("CountryName"))
                        {
                            var countryName = data.GetStringExtra("CountryName");

                            // Choosing a country resets the phone field to that country's dial
                            // code plus a space, discarding any number typed before. The
                            // AfterTextChanged handler then records this text as phoneText.
                            textView_country.Text = countryName;
                            var filteredCountryCode = FileAccessUtils.GetDialCodeFromJson(Assets, "CountryCodes.json", textView_country.Text);

                            textView_languages.RequestFocus();
                            editText_Phone.Text = filteredCountryCode + " ";
                        }
                        break;

                    case AppCodes.REQUEST_LANGUAGE:
                        if (data.HasExtra("Languages"))
                        {
                            var langArray = data.GetStringArrayExtra("Languages");
                            // Each returned display name is mapped to its app code, keeping the
                            // same order and length as the picker's result.
                            languages = new string[langArray.Length];

                            for (int i = 0; i < langArray.Length; i++)
                            {
                                languages[i] = LangUtils.GetLanguageAppCode(langArray[i]);
                            }

                            // The label shows the original names, not the codes, formatted by
                            // StringUtils.FormatLanguages with a space separator.
                            SpannableString languagesString = StringUtils.FormatLanguages(this, langArray, " ");
                            textView_languages.SetText(languagesString, TextView.BufferType.Spannable);
                        }
                        break;
                }
            }
        }

        private void HandleNext()
        {
            bool isValid = true;

            // The phone value is the field text with the "dial code + space" prefix removed. For
            // example, "+44 7700" becomes "7700", and an untouched field "+44 " leaves an empty
            // string for the phone check.
            var countryCode = FileAccessUtils.GetDialCodeFromJson(Assets, "CountryCodes.json", textView_country.Text) + " ";
            string phone = editText_Phone.Text.Replace(countryCode, string.Empty);

            // All four checks run without stopping at the first failure, so every invalid field
            // shows its error label at once.
            if (!ValidateFields.MandatoryCountryIsValid(textView_country.Text))
            {
                textView_countryError.Visibility = ViewStates.Visible;
                isValid = false;
            }

            if (!ValidateFields.MandatoryLanguagesIsValid(textView_languages.Text))
            {
                textView_languagesError.Visibility = ViewStates.Visible;
                isValid = false;
            }

            if (!ValidateFields.MandatoryPhoneIsValid(phone))
            {
                textView_PhoneError.Visibility = ViewStates.Visible;
                isValid = false;
            }

            // Only the NIF uses the optional validator. It goes into the request but not into
            // SetProfileDetails.
            if (!ValidateFields.OptionalNumberIsValid(editText_NIF.Text))
            {
                textView_NIFError.Visibility = ViewStates.Visible;
                isValid = false;
            }

            if (isValid)
            {
                User user = UserManager.Instance.ActiveUser;
                // The local user is updated and saved before the request is sent, and the error
                // callback does not undo this.
                user.SetProfileDetails(textView_country.Text, languages, phone);
                user.Save();

                loading.Show(SupportFragmentManager, "LoadingDialog");
                // Next stays disabled until a callback re-enables it, which blocks a second
                // submission while the request is in flight.
                nextButton.Enabled = false;
                // Built from the user fields just set, plus the language codes and the NIF text
                // read directly from this screen.
                UserProfileUpdateRequest request = new UserProfileUpdateRequest(user.Id, user.Email, user.Name, user.Gender, user.Birthday, user.Country, languages, user.Phonenumber, editText_NIF.Text, 0);
                RequestHandler<UserProfileUpdateResponse> requestHandler = new RequestHandler<UserProfileUpdateResponse>(OnUserProfileUpdateSuccess, OnUserProfileUpdateError);
                UserManager.UpdateUserProfileInfo(request, requestHandler);
            }
        }

        private void OnUserProfileUpdateError(DAL.Base.RequestError error)
        {
            nextButton.Enabled = true;
            loading?.Dismiss();
            // Shows the request's error code and message in a dialog. The user stays on this
            // screen and can press Next again.
            ErrorDialog.Show(this, Resources.GetString(Resource.String.dialog_invalid_title), error.ErrorCode + " " + error.Message);
        }

        private void OnUserProfileUpdateSuccess(UserProfileUpdateResponse response)
        {
            nextButton.Enabled = true;
            loading?.Dismiss();
            
            Bundle firebaseBundle = new Bundle();

            FirebaseAnalytics firebaseAnalytics = FirebaseAnalytics.GetInstance(this);
            // Logs a "register" analytics event with no parameters.
            firebaseAnalytics.LogEvent("register", firebaseBundle);

            Intent intent = new Intent(Application.Context, typeof(DashboardActivity));
            intent.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));
            // ClearTop together with FinishAffinity closes this activity and the ones below it in
            // the task, so Back from the dashboard does not return into registration.
            intent.SetFlags(ActivityFlags.ClearTop);
            this.StartActivity(intent);
            this.FinishAffinity();
        }
    }
}
