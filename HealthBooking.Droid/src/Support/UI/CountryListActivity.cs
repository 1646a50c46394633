/*
 * Lets the user pick a country from the bundled list. On each start it loads every country, groups
 * them by first letter in a CountryListviewAdapter and shows them. Typing filters the full list to
 * names that start with the text, ignoring case, and regroups the rows. Save, or a done, search,
 * send or next key, returns the adapter's selected value as "CountryName" with Result.Ok and
 * closes; with nothing selected the activity stays open.
 */
using Android.App;
using Android.Content.PM;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Support.Adapters;
using System;
using System.Collections.Generic;

namespace HealthBooking.Droid.Support.UI
{
    /// <summary>
    /// Portrait only; the keyboard starts hidden and the window resizes when it opens.
    /// </summary>
    [Activity(Label = "CountryListActivity", Theme = "@style/HealthBooking.Base",
        ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
    public class CountryListActivity : AppCompatActivity
    {
        public RecyclerView RcvCountries { get; set; }
        private CountryListviewAdapter Adapter { get; set; }
        private EditText searchField;

        /// <summary>
        /// Full list from the last OnStart. Searches always filter this list, not the rows on
        /// screen, so deleting text widens the results again.
        /// </summary>
        private List<CountryInfo> countries;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_listview);

            RcvCountries = FindViewById<RecyclerView>(Resource.Id.rcvListView);
            ImageButton closeButton = FindViewById<ImageButton>(Resource.Id.imgClose);
            Button ButtonSave = FindViewById<Button>(Resource.Id.Button_Save);
            searchField = FindViewById<EditText>(Resource.Id.et_search);
            searchField.TextChanged += SearchField_TextChanged;
            searchField.EditorAction += SearchField_EditorAction;

            ButtonSave.Click += ButtonSave_Click;
            closeButton.Click += CloseButton_Click;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Reloaded on every start, which also replaces the adapter and drops any earlier
            // selection.
            countries = CountryListInfoRepository.GetCountries(Assets);
            Adapter = new CountryListviewAdapter();
            Adapter.SetData(countries);
            // Groups by the first character of Name: a null Name gives a null key, and an empty
            // Name makes Substring throw.
            Adapter.GroupingFunction = m => m.Name?.Substring(0, 1);
            Adapter.RefreshLookup();
            Adapter.NotifyDataSetChanged();
            RcvCountries.SetAdapter(Adapter);
            RcvCountries.SetLayoutManager(new LinearLayoutManager(this)
            {
                Orientation = LinearLayoutManager.Vertical

            });
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            OnEnter();
        }

        private void SearchField_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Rebuilds in the same order as OnStart: data, grouping, lookup, redraw.
            var result = PerformSearch(searchField.Text);
            Adapter.SetData(result);
            Adapter.GroupingFunction = m => m.Name?.Substring(0, 1);
            Adapter.RefreshLookup();
            Adapter.NotifyDataSetChanged();
        }

        private void SearchField_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done
                || e.ActionId == ImeAction.Search
                || e.ActionId == ImeAction.Send
                || e.ActionId == ImeAction.Next)
            {
                OnEnter();
                e.Handled = true;

                InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(searchField.WindowToken, 0);
            }
            else
            {
                e.Handled = false;
            }
        }

        private List<CountryInfo> PerformSearch(string text)
        {
            List<CountryInfo> result = new List<CountryInfo>();
            foreach (var country in countries)
            {
                // Both sides are upper-cased in the current culture and then compared ordinally,
                // so "ger" matches "Germany". Empty text matches every country and restores the
                // full list.
                if (country.Name.ToUpper().StartsWith(text.ToUpper(), StringComparison.Ordinal))
                {
                    result.Add(country);
                }
            }

            return result;
        }

        private void OnEnter()
        {
            // Nothing is returned until the adapter reports a selected value.
            if (!string.IsNullOrEmpty(Adapter.GetSelectedValueName()))
            {
                var returnIntent = new Android.Content.Intent();
                returnIntent.PutExtra("CountryName", Adapter.GetSelectedValueName());

                SetResult(Result.Ok, returnIntent);
                Finish();
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Hides the keyboard for any touch that the views leave unhandled.
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(searchField.WindowToken, 0);
            return base.OnTouchEvent(e);
        }
    }
}
