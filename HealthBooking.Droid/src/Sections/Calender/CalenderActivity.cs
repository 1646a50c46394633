/*
 * Lets the user pick dates on a MaterialCalendarView and returns them to the calling activity as
 * one string extra named SelectedDate. Apply turns at most the first two selected days into
 * formatted dates and joins them with hyphens through SaveSelection and AddMultipleSelection.
 * Clear empties the calendar selection, and Cancel closes without setting a result.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using ProlificInteractive.MaterialCalendarViewLib;

namespace HealthBooking.Droid.Sections.Calender
{
    [Activity(Label = "CalenderActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize)]
    public class CalenderActivity : AppCompatActivity
    {
        MaterialCalendarView calendarView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.SetContentView(Resource.Layout.CalenderLayout);

            calendarView = FindViewById<MaterialCalendarView>(Resource.Id.calendarView);
            ImageView btn_cancel = FindViewById<ImageView>(Resource.Id.btn_cancel);
            Button btn_apply = FindViewById<Button>(Resource.Id.btn_apply);
            TextView txt_Clean = FindViewById<TextView>(Resource.Id.txt_Clean);

            btn_cancel.Click += CancelButton_Click;
            btn_apply.Click += ButtonSave_Click;
            txt_Clean.Click += TxtClean_Click;
        }

        void TxtClean_Click(object sender, EventArgs e)
        {
            calendarView.ClearSelection();
        }

        void ButtonSave_Click(object sender, EventArgs e)
        {
            IList<CalendarDay> selectedDates = calendarView.SelectedDates;
            string resultsDate = string.Empty;
            if(selectedDates.Count > 0)
            {
                // Only the first two selected days are used. Any further selections are ignored,
                // and a single selection yields one date.
                int selectedCount = selectedDates.Count >= 2 ? 2 : 1;

                for (int i = 0; i < selectedCount; i++)
                {
                    // The code adds 1 to the month, treating CalendarDay months as zero-based, so
                    // a day with Month 0 becomes January.
                    DateTime newSelectedDate = new DateTime(selectedDates[i].Year, selectedDates[i].Month + 1, selectedDates[i].Day);
                    resultsDate = SaveSelection(resultsDate, HealthBooking.Utilities.DateUtils.FormatDateTimeSimple(newSelectedDate));
                }
            }

            Android.Content.Intent returnIntent = new Android.Content.Intent();
            // With nothing selected the extra is an empty string, not null.
            returnIntent.PutExtra("SelectedDate", resultsDate);
            SetResult(Result.Ok, returnIntent);
            Finish();
        }

        void CancelButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// An empty formatted entry wipes the whole accumulated string rather than being skipped.
        /// </summary>
        string SaveSelection(string selection, string newEntry)
        {
            if (string.IsNullOrEmpty(newEntry))
            {
                selection = string.Empty;
            }
            else
            {
                selection = AddMultipleSelection(selection, newEntry);
            }

            return selection;
        }

        /// <summary>
        /// Toggles newEntry in a hyphen-separated list. With entries A and B, adding B to "A" gives
        /// "A-B", and adding A to "A-B" removes "A-" and leaves "B".
        /// </summary>
        string AddMultipleSelection(string original, string newEntry)
        {
            if(original.Contains(newEntry))
            {
                original = original.Replace("-" + newEntry, "");
				original = original.Replace(newEntry + "-", "");
				original = original.Replace(newEntry, "");
            }
            else
            {
                original = string.IsNullOrEmpty(original) ? newEntry : original + "-" + newEntry;
            }

            return original;
        }
    }
}
