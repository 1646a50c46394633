/*
 * Lets the user pick languages from a resource string array and hands the picked names back to the
 * activity that started it. OnStart builds the list and the adapter once. Typing in the search
 * field swaps the adapter's data for a prefix-filtered subset of the same ListInfo objects. The
 * Done button or a confirming keyboard action ends the screen with the adapter's selected names
 * under the "Languages" extra.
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
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Support.Adapters;
using Android.Support.V7.App;
using Android.Support.V7.Widget;

namespace HealthBooking.Droid.Sections.Registration
{
    [Activity(
        Label = "LanguageListActivity",
        Theme = "@style/HealthBooking.Base",
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class LanguageListActivity : AppCompatActivity
    {
        public RecyclerView rcvItemsList { get; set; }
        private ListviewAdapter Adapter { get; set; }
        /// <summary>
        /// Full, unfiltered list. Once it is non-null, OnStart knows the adapter is already built,
        /// and every search filters from this list rather than from the adapter's current data.
        /// </summary>
        private List<ListInfo> langList;
        private EditText searchField;

        /// <summary>
        /// The list is built in OnStart, not here, on the first start only, so selections and the
        /// search filter stay when the activity becomes visible again.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_list);

            rcvItemsList = FindViewById<RecyclerView>(Resource.Id.rcvItemsList);
            var buttonDone = FindViewById<Button>(Resource.Id.buttonDone);
            var cancelButton = FindViewById<ImageButton>(Resource.Id.cancelImageButton);
            searchField = FindViewById<EditText>(Resource.Id.searchEditText);

            searchField.TextChanged += SearchField_TextChanged;
            searchField.EditorAction += SearchField_EditorAction;

            buttonDone.Click += ButtonSave_Click;
            cancelButton.Click += CloseButton_Click;
        }

        protected override void OnStart()
        {
            base.OnStart();

            // On later starts the existing adapter and its data are left untouched.
            if (langList != null)
                return;

            var langStrings = this.Resources.GetStringArray(Resource.Array.languages);
            langList = new List<ListInfo>();

            for (int i = 0; i < langStrings.Length; i++)
                langList.Add(new ListInfo(langStrings[i], false));

            Adapter = new ListviewAdapter();
            Adapter.SetData(langList);
            // Rows are grouped under the first character of each name. The lookup is rebuilt after
            // each data or grouping change so the group headers match the items.
            Adapter.GroupingFunction = (ListInfo m) => m.Name?.Substring(0, 1);
            Adapter.RefreshLookup();
            Adapter.NotifyDataSetChanged();
            rcvItemsList.SetAdapter(Adapter);
            rcvItemsList.SetLayoutManager(new LinearLayoutManager(this) { Orientation = LinearLayoutManager.Vertical });
        }

        private void SearchField_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            // These four keyboard actions all confirm the choice. Any other action is left
            // unhandled so its default behaviour applies.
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

        private void SearchField_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Filters from the full list on every keystroke, so deleting characters widens the
            // results again.
            var searchResults = PerformSearch(searchField.Text);
            Adapter.SetData(searchResults);
            Adapter.GroupingFunction = (ListInfo m) => m.Name?.Substring(0, 1);
            Adapter.RefreshLookup();
            Adapter.NotifyDataSetChanged();
        }
        
        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.OnBackPressed();
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            OnEnter();
        }

        private void OnEnter()
        {
            var intent = new Intent();
            // The registration screen's OnActivityResult reads this back as a string array. Unlike
            // the specialization list, a result is returned even when nothing is selected.
            intent.PutExtra("Languages", Adapter.GetSelectedValueName());

            SetResult(Result.Ok, intent);
            this.Finish();
        }

        private List<ListInfo> PerformSearch(string text)
        {
            List<ListInfo> searchResults = new List<ListInfo>();

            foreach (var item in langList)
            {
                // Case-insensitive prefix match: "en" matches "English" but not "Slovenian". An
                // empty search text matches every item, so clearing the field shows the full list.
                if (item.Name.ToUpper().StartsWith(text.ToUpper(), StringComparison.InvariantCultureIgnoreCase))
                    searchResults.Add(item);
            }
            return searchResults;
        }
    }
}
