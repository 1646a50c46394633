/*
 * Shows a search field whose text is sent to the search manager's autocomplete on every change,
 * and lists the results grouped by first letter. With a "location" extra (a LatLng as JSON) the
 * activity runs in local mode and asks for candidates near that point through
 * AutoCompleteLocalAdapter. Without it, the activity asks for worldwide predictions through
 * AutoCompleteAdapter. Each response replaces the rows of that adapter and regroups them. Save, or
 * a done, search, send or next key, returns the mode's selected value under "LocationName" with
 * Result.Ok and closes the screen.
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
using HealthBooking.BL.EntityManagers;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Search;
using HealthBooking.Droid.Support.Adapters;
using HealthBooking.Droid.Support.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace HealthBooking.Droid.Support.UI
{
    /// <summary>
    /// Portrait only; the keyboard opens with the screen and the window resizes to fit it.
    /// </summary>
    [Activity(Label = "AutoCompleteListActivity", Theme = "@style/HealthBooking.Base",
        ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateVisible | SoftInput.AdjustResize)]
    public class AutoCompleteListActivity : AppCompatActivity
    {
        public RecyclerView RcvSuggestions { get; set; }
        private AutoCompleteAdapter Adapter { get; set; }
        private AutoCompleteLocalAdapter AdapterLocal { get; set; }
        private EditText searchField;

        /// <summary>
        /// Set once in OnCreate, and every later step branches on it.
        /// </summary>
        private bool isLocal;
        /// <summary>
        /// Centre point for local searches; only read in local mode.
        /// </summary>
        private LatLng location;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_listview);

            RcvSuggestions = FindViewById<RecyclerView>(Resource.Id.rcvListView);
            ImageButton closeButton = FindViewById<ImageButton>(Resource.Id.imgClose);
            Button ButtonSave = FindViewById<Button>(Resource.Id.Button_Save);
            searchField = FindViewById<EditText>(Resource.Id.et_search);
            searchField.RequestFocus();

            isLocal = Intent.HasExtra("location");

            if (isLocal)
            {
                // Json.NET builds the LatLng from the extra's JSON. That point is then sent with
                // every local request.
                location = JsonConvert.DeserializeObject<LatLng>(Intent.GetStringExtra("location"));
            }

            // Every edit, deletions included, runs AutoComplete with the field's whole current
            // text.
            searchField.TextChanged += SearchField_TextChanged;
            searchField.EditorAction += SearchField_EditorAction;

            ButtonSave.Click += ButtonSave_Click;
            closeButton.Click += CloseButton_Click;
        }

        /// <summary>
        /// Runs on each start, so returning to the activity replaces both adapters and drops
        /// earlier results and the selection.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            Adapter = new AutoCompleteAdapter();
            AdapterLocal = new AutoCompleteLocalAdapter();
            // Both adapters start empty. The list shows the adapter of the mode: local
            // candidates in local mode, worldwide predictions otherwise.
            SetAutoCompleteAdapter(new List<Prediction>());
            SetAutoCompleteLocalAdapter(new List<Candidate>());
            RcvSuggestions.SetAdapter(isLocal ? (RecyclerView.Adapter) AdapterLocal : Adapter);
            RcvSuggestions.SetLayoutManager(new LinearLayoutManager(this)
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

        /// <summary>
        /// The order is needed: SetData stores the rows, the grouping is set, RefreshLookup builds
        /// the sections from both, and only then is the list redrawn. Grouping uses the first
        /// character of Description: a null Description gives a null key, and an empty one makes
        /// Substring throw.
        /// </summary>
        private void SetAutoCompleteAdapter(List<Prediction> list)
        {
            Adapter.SetData(list);
            Adapter.GroupingFunction = (m => (m.Description?.Substring(0, 1)));
            Adapter.RefreshLookup();
            Adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Same steps as SetAutoCompleteAdapter, grouped by the first character of each candidate's
        /// Address.
        /// </summary>
        private void SetAutoCompleteLocalAdapter(List<Candidate> list)
        {
            AdapterLocal.SetData(list);
            AdapterLocal.GroupingFunction = (m => (m.Address?.Substring(0, 1)));
            AdapterLocal.RefreshLookup();
            AdapterLocal.NotifyDataSetChanged();
        }

        private void SearchField_TextChanged(object sender, TextChangedEventArgs e)
        {
            AutoComplete(searchField.Text);
        }

        private void AutoComplete(string searchInput)
        {
            // Empty text clears the mode's list without sending a request.
            if (string.IsNullOrEmpty(searchInput))
            {
                if (isLocal)
                {
                    SetAutoCompleteLocalAdapter(new List<Candidate>());
                }
                else
                {
                    SetAutoCompleteAdapter(new List<Prediction>());
                }
                return;
            }

            if (isLocal)
            {
                // Local requests pass the stored point and the UI language code. A success fills
                // AdapterLocal, and a failure goes to OnAutoCompleteError.
                var handler = new RequestHandler<AutocompleteLocalResponse>(OnAutoCompleteLocalSuccess, OnAutoCompleteError);
                HealthBooking.BL.EntityManagers.SearchManager.AutoCompleteLocal(searchInput, LangUtils.GetLanguageCode(), location.Latitude, location.Longitude, handler);
            }
            else
            {
                // Worldwide requests send only the text and the language code.
                var handler = new RequestHandler<AutocompleteResponse>(OnAutoCompleteSuccess, OnAutoCompleteError);
                HealthBooking.BL.EntityManagers.SearchManager.AutoComplete(searchInput, LangUtils.GetLanguageCode(), handler);
            }
        }

        private void OnAutoCompleteLocalSuccess(AutocompleteLocalResponse response)
        {
            SetAutoCompleteLocalAdapter(response.candidates);
        }

        private void OnAutoCompleteSuccess(AutocompleteResponse response)
        {
            SetAutoCompleteAdapter(response.predictions);
        }

        /// <summary>
        /// Errors are only written to the console, and the list keeps its last rows.
        /// </summary>
        private void OnAutoCompleteError(RequestError error)
        {
            System.Console.WriteLine(error.Message);
        }

        /// <summary>
        /// Done, Search, Send and Next all confirm the selection and hide the keyboard; other
        /// actions are left to the field.
        /// </summary>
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
        private void OnEnter()
        {
            // The selection is read from the adapter of the mode.
            var selectedName = isLocal ? AdapterLocal.GetSelectedValueName() : Adapter.GetSelectedValueName();
            // With nothing selected the activity stays open.
            if (!string.IsNullOrEmpty(selectedName))
            {
                var returnIntent = new Android.Content.Intent();
                returnIntent.PutExtra("LocationName", selectedName);

                // The caller receives Result.Ok and the extra in its activity-result callback
                // after Finish closes this screen.
                SetResult(Result.Ok, returnIntent);
                Finish();
            }
        }

        /// <summary>
        /// A touch that no view consumes hides the keyboard and then falls through to the default
        /// handling.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            InputMethodManager inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            inputMethodManager.HideSoftInputFromWindow(searchField.WindowToken, 0);
            return base.OnTouchEvent(e);
        }
    }
}
