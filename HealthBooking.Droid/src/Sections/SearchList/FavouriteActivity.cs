/*
 * Loads the signed-in user's favourite doctors and lists them. OnCreate binds the views and starts
 * GetFavorites, which shows the loading dialog and sends the favourites request. On success the
 * doctor IDs are collected and, if there are any, a second request fetches their details. The
 * details handler builds the rows and the adapter. Each path that ends the chain sets the
 * no-results text's visibility and closes the dialog, while errors also show the code and message
 * in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Droid.Support.Adapters;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Utilities.Models;

namespace HealthBooking.Droid.Sections.SearchList
{
    [Activity(Label = "FavouriteActivity",
        ScreenOrientation = ScreenOrientation.Portrait, 
        Theme = "@style/HealthBooking.Base",
        WindowSoftInputMode = SoftInput.AdjustResize)
    ]
    public class FavouriteActivity : AppCompatActivity
    {
        /// <summary>
        /// Created in OnCreate before GetFavorites shows it; every handler closes it with a
        /// null-conditional call.
        /// </summary>
        private LoadingDialog loading;
        private ExpandableFavouriteListAdapter listAdapter;
        private ListView expListView;
        private TextView noResultsText;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.ListView_Favourite);
            TextView screenTitle = FindViewById<TextView>(Resource.Id.text_favourite_title);
            ImageButton backButton = FindViewById<ImageButton>(Resource.Id.button_back);
            noResultsText = FindViewById<TextView>(Resource.Id.text_no_results);
            expListView = FindViewById<ListView>(Resource.Id.expandableListView);

            backButton.Click += BackButton_Click;

            screenTitle.Text = GetString(Resource.String.FavouriteDoctors);

            loading = new LoadingDialog();
            // Runs after every view is looked up, because the handlers write to noResultsText and
            // expListView.
            GetFavorites();
        }

        #region Favorite Methods
        public void GetFavorites()
        {
            // The dialog stays open across both requests and closes only when the chain ends.
            loading.Show(SupportFragmentManager, "LoadingDialog");

            // Assumes a signed-in user; with no active user this is null and reading Id throws.
            var user = UserManager.Instance.ActiveUser;
            var request = new GetFavoritesRequest(user.Id);
            var handler = new RequestHandler<GetFavoritesResponse>(OnGetFavoritesSuccess, OnGetFavoritesError);

            // The result comes back through the handler, so this method returns before any
            // favourites are known.
            UserManager.GetFavorites(request, handler);
        }
        private void OnGetFavoritesError(DAL.Base.RequestError error)
        {
            // The dialog title is the numeric error code turned into text.
            ErrorDialog.Show(this, error.ErrorCode.ToString(), error.Message);
            noResultsText.Visibility = ViewStates.Visible;
            loading?.Dismiss();
        }
        private void OnGetFavoritesSuccess(GetFavoritesResponse response)
        {
            // The active user is reloaded on every success, before the favourites are read.
            UserManager.Instance.ReloadActiveUser();

            if (response.Favorites != null)
            {
                List<string> doctorIDs = new List<string>();
                // IDs are taken in response order, and any duplicates are kept as given.
                foreach (var item in response.Favorites)
                {
                    doctorIDs.Add(item.DoctorId);
                }

                // When the user has no favourites, the list is emptied and the no-results text shown.
                if (doctorIDs.Any())
                {
                    // The loading dialog is left open here; the details handlers close it.
                    GetDoctorDetails(doctorIDs);
                }
                else
                {
                    listAdapter = new ExpandableFavouriteListAdapter(this, new List<DoctorData>());
                    expListView.Adapter = listAdapter;
                    noResultsText.Visibility = ViewStates.Visible;
                    loading?.Dismiss();
                }
            }
            else
            {
                // With a null favourites list the adapter is left as it was, and only the text is
                // shown.
                noResultsText.Visibility = ViewStates.Visible;
                loading?.Dismiss();
            }
        }

        private void GetDoctorDetails(List<string> doctorIDs)
        {
            var request = new GetFavoritesDetailsRequest(doctorIDs);
            var handler = new RequestHandler<GetFavoritesDetailsResponse>(OnLoadFavoritesSuccess, OnLoadFavoritesError);
            // Either of this request's handlers closes the loading dialog.
            UserManager.GetFavoritesDetails(request, handler);
        }
        private void OnLoadFavoritesError(DAL.Base.RequestError error)
        {
            ErrorDialog.Show(this, error.ErrorCode.ToString(), error.Message);
            noResultsText.Visibility = ViewStates.Visible;
            loading?.Dismiss();
        }
        private void OnLoadFavoritesSuccess(GetFavoritesDetailsResponse response)
        {
            List<DoctorData> data = new List<DoctorData>();

            // One row is built for each entry in Slots, in response order, so an empty Slots gives
            // an empty list and the no-results text.
            foreach (var item in response.Slots)
            {
                // A doctor with no slot is still listed, using the current time, a cost of 0 and
                // an offline slot type.
                var slotTime = item.Slot != null ? item.Slot.DateStart : DateTime.Now;
                var cost = item.Slot != null ? item.Slot.Cost : 0f;
                var type = item.Slot != null ? item.Slot.Type : BL.Enum.SlotType.Offline;

                // A doctor with no slot gets a null location through the null-conditional.
                DoctorData doctorData = new DoctorData(item.DoctorID, item.Name, item.Image, item.Specialty, item.Languages,
                    item.Comments, slotTime, item.Rating, cost, item.Slot?.Location, type);
                data.Add(doctorData);
            }

            // A new adapter is made each time, so the whole list is replaced rather than merged.
            listAdapter = new ExpandableFavouriteListAdapter(this, data);
            expListView.Adapter = listAdapter;

            // The no-results text is set again here because an earlier error may have made it
            // visible.
            if (data.Count > 0)
            {
                noResultsText.Visibility = ViewStates.Gone;
            }
            else
            {
                noResultsText.Visibility = ViewStates.Visible;
            }

            loading?.Dismiss();
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }
        #endregion
    }
}
