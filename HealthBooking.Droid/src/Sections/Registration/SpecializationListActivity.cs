/*
 * Shows a searchable list of specialty names, grouped by first letter, and returns the one the
 * user selects to the activity that started it. Names come from the "Specialties" string-list
 * extra when it is present and non-empty, and otherwise from a resource array. The search field
 * filters that array by prefix. Done or a confirming keyboard action returns the adapter's
 * selection under "SpecializationName", closing the screen only when something is selected.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using HealthBooking.Droid.Support.Adapters;
using Android.Support.V7.App;
using Android.Support.V7.Widget;

namespace HealthBooking.Droid.Sections.Registration
{
    [Activity(
        Label = "SpecializationListActivity",
        Theme = "@style/HealthBooking.Base",
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
        ScreenOrientation = ScreenOrientation.Portrait)]

    public class SpecializationListActivity: AppCompatActivity
    {
        /// <summary>
        /// Source list for the adapter and for every search. It is filled from the intent in
        /// OnCreate, or from resources in OnStart.
        /// </summary>
        private string[] specializations;

        public RecyclerView rcvItemsList { get; set; }
        private SpecialtiesListviewAdapter Adapter { get; set; }
        private EditText searchField;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_list);

            rcvItemsList = FindViewById<RecyclerView>(Resource.Id.rcvItemsList);
            var cancelButton = FindViewById<ImageButton>(Resource.Id.cancelImageButton);
            var buttonDone = FindViewById<Button>(Resource.Id.buttonDone);
            searchField = FindViewById<EditText>(Resource.Id.searchEditText);
            searchField.TextChanged += SearchField_TextChanged;
            searchField.EditorAction += SearchField_EditorAction;

            buttonDone.Click += ButtonSave_Click;
            cancelButton.Click += CloseButton_Click;

            // Copies the extra's list into an array, the form the adapter and the search work
            // with.
            if (Intent.HasExtra("Specialties"))
            {
                IList<string> specialtieNames = Intent.GetStringArrayListExtra("Specialties");
                specializations = new string[specialtieNames.Count];
                for (int i = 0; i < specialtieNames.Count; i++)
                {
                    specializations[i] = specialtieNames[i];
                }
            }
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            OnEnter();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.OnBackPressed();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // A missing extra and an empty one both fall back to the built-in specialty list.
            if (specializations == null || specializations.Length == 0)
            {
                specializations = this.Resources.GetStringArray(Resource.Array.specialties);
            }

            // A fresh adapter over the full list is built on every start, replacing the previous
            // adapter and its data.
            Adapter = new SpecialtiesListviewAdapter();
            Adapter.SetData(specializations);
            // Groups rows by the first character of each name, the same way the language list
            // does.
            Adapter.GroupingFunction = (string m) => m?.Substring(0, 1);
            Adapter.RefreshLookup();
            Adapter.NotifyDataSetChanged();
            rcvItemsList.SetAdapter(Adapter);
            rcvItemsList.SetLayoutManager(new LinearLayoutManager(this) { Orientation = LinearLayoutManager.Vertical });
        }

        private void SearchField_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Always filters from the full specializations array, so shortening the search text
            // widens the results.
            var searchResults = PerformSearch(searchField.Text);
            Adapter.SetData(searchResults);
            Adapter.GroupingFunction = (string m) => m?.Substring(0, 1);
            Adapter.RefreshLookup();
            Adapter.NotifyDataSetChanged();
        }

        private void SearchField_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Search || e.ActionId == ImeAction.Done ||
                e.ActionId == ImeAction.Next || e.ActionId == ImeAction.Send)
            {
                OnEnter();
                e.Handled = true;
                InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(searchField.WindowToken, 0);
            }
            else
                e.Handled = false;
        }

        private string[] PerformSearch(string text)
        {
            List<string> searchResults = new List<string>();

            foreach (var item in specializations)
            {
                // Case-insensitive prefix match. An empty search text matches every name.
                if (item.ToUpper().StartsWith(text.ToUpper(), StringComparison.InvariantCultureIgnoreCase))
                    searchResults.Add(item);
            }
            return searchResults.ToArray();
        }

        private void OnEnter()
        {
            // With no selection the screen stays open. Done then has no effect, and a keyboard
            // action only hides the keyboard.
            if (!string.IsNullOrEmpty(Adapter.GetSelectedValueName()))
            {
                var intent = new Intent();
                intent.PutExtra("SpecializationName", Adapter.GetSelectedValueName());

                SetResult(Result.Ok, intent);
                this.Finish();
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Activity.OnTouchEvent runs only for touches that no view consumed, so tapping empty
            // space hides the keyboard.
            InputMethodManager inputManager = (InputMethodManager)GetSystemService(Context.InputMethodService);
            inputManager.HideSoftInputFromWindow(searchField.WindowToken, 0);
            return base.OnTouchEvent(e);
        }
    }
}
