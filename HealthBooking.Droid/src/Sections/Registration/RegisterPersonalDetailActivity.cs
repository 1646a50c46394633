/*
 * Collects the user's name, gender and birthday during registration, showing inline errors, and
 * saves them to the active user before opening RegisterOtherDetailActivity. The name is prefilled
 * from the active user, the radio buttons set gender, and the birthday comes from a date picker
 * whose callback stores the chosen date in birthdayDateTime. HandleNext checks every field when
 * Next is tapped, and only if all pass does it write the profile and pass the DashboardType extra
 * on.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using HealthBooking.BL.Enum;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Generic;
using HealthBooking.BL.Models.Users;
using HealthBooking.Utilities;
using Newtonsoft.Json;

namespace HealthBooking.Droid.Sections.Registration
{
    [Activity(Label = "RegisterPersonalDetailActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden)]
    public class RegisterPersonalDetailActivity : AppCompatActivity
    {
        #region Private Properties

        /// <summary>
        /// Slot type deserialized from the incoming DashboardType extra and forwarded unchanged to
        /// the next screen.
        /// </summary>
        private SlotType dashboardType;

        /// <summary>
        /// Stays at the Gender enum's default value until a radio button is tapped, and that value
        /// is what HandleNext saves.
        /// </summary>
        private Gender gender;

        /// <summary>
        /// Set only in OnDateSet. HandleNext checks it only when the birthday text is non-empty.
        /// </summary>
        private DateTime birthdayDateTime;

        private TextView nameTextView;
        private TextView nameErrorTextView;

        private TextView birthdayTextView;
        private TextView birthdayErrorTextView;

        private ImageButton nextButton;

        private RadioButton radioButtonMale;
        private RadioButton radioButtonFemale;

        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.RegisterPersonalDetailLayout);

            //Elements
            nameTextView = FindViewById<TextView>(Resource.Id.nameTextText);
            nameErrorTextView = FindViewById<TextView>(Resource.Id.nameTextTextErrorMessage);

            birthdayTextView = FindViewById<TextView>(Resource.Id.birthday);
            birthdayErrorTextView = FindViewById<TextView>(Resource.Id.birthdayErrorMessage);

            nextButton = FindViewById<ImageButton>(Resource.Id.nextButton);

            radioButtonMale = FindViewById<RadioButton>(Resource.Id.radio_male);
            radioButtonFemale = FindViewById<RadioButton>(Resource.Id.radio_female);

            ImageButton backButton = FindViewById<ImageButton>(Resource.Id.backButton);

            //Events
            nameErrorTextView.Click += NameErrorTextView_Click;
            birthdayErrorTextView.Click += BirthdayErrorTextView_Click;
            birthdayTextView.Click += BirthdayTextView_Click;
            radioButtonMale.Click += RadioButtonMale_Click;
            radioButtonFemale.Click += RadioButtonFemale_Click;
            nextButton.Click += NextButton_Click;
            backButton.Click += BackButton_Click;

            //DashboardType
            dashboardType = JsonConvert.DeserializeObject<SlotType>(Intent.GetStringExtra("DashboardType"));

            LoadStoredProfileData();
        }

        /// <summary>
        /// Tapping either error message hides both.
        /// </summary>
        void NameErrorTextView_Click(object sender, EventArgs e)
        {
            nameErrorTextView.Visibility = ViewStates.Gone;
            birthdayErrorTextView.Visibility = ViewStates.Gone;
        }

        void BirthdayErrorTextView_Click(object sender, EventArgs e)
        {
            nameErrorTextView.Visibility = ViewStates.Gone;
            birthdayErrorTextView.Visibility = ViewStates.Gone;
        }

        void BirthdayTextView_Click(object sender, EventArgs e)
        {
            ShowDatePicker();
        }

        void RadioButtonMale_Click(object sender, EventArgs e)
        {
            gender = Gender.Male;
            // The check mark is drawn as the right-hand compound drawable, so the two buttons'
            // images are swapped by hand on each tap.
            radioButtonMale.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.checked_on, 0);
            radioButtonFemale.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.checked_off, 0);
        }

        void RadioButtonFemale_Click(object sender, EventArgs e)
        {
            gender = Gender.Female;
            radioButtonFemale.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.checked_on, 0);
            radioButtonMale.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.checked_off, 0);
        }

        void NextButton_Click(object sender, EventArgs e)
        {
            HandleNext();
        }

        void BackButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }

        void LoadStoredProfileData()
        {
            User user = UserManager.Instance.ActiveUser;

            // An empty stored name leaves the field as the layout defines it.
            if (!string.IsNullOrEmpty(user.Name)) 
            {
                nameTextView.Text = user.Name;
            }
        }

        void ShowDatePicker()
        {
            DateTime today = DateTime.Today;
            // DatePickerDialog months are zero-based, hence Month - 1. On a day in March the
            // dialog opens with month 2, which shows March.
            DatePickerDialog dialog = new DatePickerDialog(this, OnDateSet, today.Year, today.Month - 1, today.Day);
            dialog.Show();
        }

        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            birthdayDateTime = e.Date;
            birthdayTextView.Text = e.Date.ToLongDateString();

            // The chosen date is checked at once. The first check covers the text field and the
            // second checks the date itself, and each shows its own message.
            if (!ValidateFields.MandatoryField(birthdayTextView.Text))
            {
                birthdayErrorTextView.Visibility = ViewStates.Visible;
                birthdayErrorTextView.Text = Resources.GetString(Resource.String.mandatoryFieldMessage);
            }
            else if (!ValidateFields.MandatoryBirthdayIsValid(e.Date))
            {
                birthdayErrorTextView.Visibility = ViewStates.Visible;
                birthdayErrorTextView.Text = Resources.GetString(Resource.String.birthdayMandatoryFieldMinimum);   
            }   
        }

        void HandleNext()
        {
            // Every check runs before deciding, so all failing fields show their errors at once
            // rather than only the first.
            bool canProceed = true;
            // birthday stays 0 unless the date passes both checks, and in that case canProceed is
            // false, so the saved value is always the date's Ticks.
            long birthday = 0;
            //Validate
            if (!ValidateFields.MandatoryNameIsValid(nameTextView.Text))
            {
                nameErrorTextView.Visibility = ViewStates.Visible;
                canProceed = false;
            }

            // An empty birthday text means no date was picked, since only OnDateSet fills it in
            // this class.
            if (!ValidateFields.MandatoryField(birthdayTextView.Text))
            {
                birthdayErrorTextView.Visibility = ViewStates.Visible;
                birthdayErrorTextView.Text = Resources.GetString(Resource.String.mandatoryFieldMessage);
                canProceed = false;
            }
            else if (!ValidateFields.MandatoryBirthdayIsValid(birthdayDateTime))
            {
                birthdayErrorTextView.Visibility = ViewStates.Visible;
                birthdayErrorTextView.Text = Resources.GetString(Resource.String.birthdayMandatoryFieldMinimum);
                canProceed = false;
            }
            else
            {
                // Ticks count 100-nanosecond intervals since 1 January of year 1, so the birthday
                // is stored as a long.
                birthday = birthdayDateTime.Ticks;
            }

            //OK
            if (canProceed)
            {
                User user = UserManager.Instance.ActiveUser;

                user.SetProfileDetails(nameTextView.Text, gender, birthday);
                // The details are saved on the active user before the next screen opens.
                user.Save();

                Intent intentRegisterOtherDetail = new Intent(Application.Context, typeof(RegisterOtherDetailActivity));
                intentRegisterOtherDetail.PutExtra("DashboardType", JsonConvert.SerializeObject(dashboardType));

                StartActivity(intentRegisterOtherDetail);
            }
        }
    }
}
