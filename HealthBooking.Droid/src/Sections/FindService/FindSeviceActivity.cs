/*
 * Shows a map together with a one-group list of service kinds (hospital, pharmacy), then searches
 * for nearby places of the kinds marked active and draws a marker for each result. The search
 * centre, currentLocation, comes either from the device's last known location once location
 * permission is granted or from a place name picked in AutoCompleteListActivity and geocoded.
 * Every search goes through LoadAvailableServices to SearchManager.NearBy, which reports back
 * through OnNearbySuccess or OnNearbyError. The map stays null until OnMapReady, so the location
 * path can run twice: once from the permission check in OnCreate and again when the map is ready.
 * Touch events on the map fragment switch off scrolling in the outer scroll view, and tapping a
 * list group recomputes the list's height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Widget;
using Android.Views;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;
using Android.Support.V4.Content;
using Xamarin.Essentials;
using HealthBooking.Droid.Support.Adapters;
using HealthBooking.Droid.Support.UI;
using HealthBooking.BL.EntityManagers;
using HealthBooking.DAL.Models.Search;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Support.Utils;
using Android.Locations;
using Android.Support.V4.App;
using Android.Gms.Maps;

namespace HealthBooking.Droid.Sections.FindService
{
    [Activity(Label = "FindSeviceActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
    public class FindSeviceActivity : FragmentActivity, IOnMapReadyCallback, ExpandableListView.IOnGroupClickListener
    {
        /// <summary>
        /// Passed unchanged as the radius of every NearBy search.
        /// </summary>
        private const int SEARCH_RADIUS = 10000;

        private EditText searchEditText;
        private ExpandableServiceListAdapter listAdapter;
        private ExpandableListView expListView;
        private GoogleMap map;
        private Xamarin.Essentials.Location currentLocation;

        /// <summary>
        /// The outer scroll view. Its touch interception is turned off while the map is pressed, so
        /// a drag pans the map instead of scrolling the page.
        /// </summary>
        private NestedScrollView _hsv;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ActivityFindService);

            _hsv = FindViewById<NestedScrollView>(Resource.Id.HScrollViewMain);

            // get the listview
            expListView = FindViewById<ExpandableListView>(Resource.Id.lvExp);
            ImageButton imgBackButton = FindViewById<ImageButton>(Resource.Id.imgBack);
            searchEditText = FindViewById<EditText>(Resource.Id.etSearch);

            // Only asks for the map asynchronously; map stays null until OnMapReady runs.
            SetupMapIfNeeded();

            string groupKeyString = Resources.GetString(Resource.String.FindServiceActivity_GroupKeyString);

            // The second string of each ServiceData is the type sent to the search. The "pharmacy"
            // type also chooses the store icon in OnNearbySuccess.
            Dictionary<string, List<ServiceData>> listDataChild = new Dictionary<string, List<ServiceData>>
            {
                 {  
                    groupKeyString, 
                    new List<ServiceData>(){
                        new ServiceData(Resources.GetString(Resource.String.HospitalTitle), "hospital") ,
                        new ServiceData(Resources.GetString(Resource.String.HealthStoreTitle),  "pharmacy"),
                    }
                 }
            };

            // The adapter's AvailableServices list is what LoadAvailableServices filters by
            // Active.
            listAdapter = new ExpandableServiceListAdapter(this, groupKeyString, listDataChild);

            // setting list adapter
            expListView.SetAdapter(listAdapter);
            expListView.SetOnGroupClickListener(this);

            imgBackButton.Click += ImgBack_Click;
            searchEditText.Click += SearchEditText_Click;

            // Runs last because a granted permission leads straight into a search that reads
            // listAdapter, and the rationale snackbar anchors on expListView.
            GetLocationPermission();
        }

        private void ImgBack_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        private void SearchEditText_Click(object sender, EventArgs e)
        {
            // The request code must match the check in OnActivityResult. The picker returns its
            // choice in the "LocationName" extra.
            StartActivityForResult(typeof(AutoCompleteListActivity), AppCodes.REQUEST_AUTOCOMPLETE);
        }

        /// <summary>
        /// Acts only on an OK result from the autocomplete request that carries "LocationName". Any
        /// other result leaves the field and the search centre as they were.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (resultCode == Result.Ok && requestCode == AppCodes.REQUEST_AUTOCOMPLETE)
            {
                if (data.HasExtra("LocationName"))
                {
                    string location = data.GetStringExtra("LocationName");
                    searchEditText.Text = location;
                    SetGeoLocationData(location);
                }
            }
        }

        /// <summary>
        /// With permission already granted, it goes straight to the last known location. Otherwise
        /// it asks, and a grant arrives later in OnRequestPermissionsResult. HandleKnownLocation is
        /// not awaited, and its errors are caught inside it.
        /// </summary>
        private void GetLocationPermission()
        { 
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                HandleKnownLocation();
            }
            else
            {
                if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
                {
                    // The indefinite snackbar defers the system prompt until the user taps OK.
                    // The request code is matched in OnRequestPermissionsResult.
                    Snackbar.Make(expListView, Resources.GetString(Resource.String.HowItAccess), Snackbar.LengthIndefinite).SetAction("OK", (v) =>
                    {
                        RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION);
                    }).Show();
                }
                else
                {
                    RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION);
                }
            }
        }

        /// <summary>
        /// Only the first grant result decides. A denial shows the same explanation text that the
        /// rationale snackbar uses.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // An interrupted request answers with no results, and nothing is done.
            if (requestCode == AppCodes.REQUEST_LOCATION && grantResults.Length > 0)
            {
                if (grantResults[0] == Permission.Granted)
                {
                    Snackbar.Make(expListView, Resources.GetString(Resource.String.GrantedAccess), Snackbar.LengthShort).Show();
                    HandleKnownLocation();
                }
                else
                {
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), Resources.GetString(Resource.String.HowItAccess));
                }
            }
        }

        #region GOOGLE_MAPS

        /// <summary>
        /// Results found before the map existed were drawn on nothing, so with permission granted
        /// the location is fetched and the search is run again here. The built-in my-location
        /// button stays hidden even when the location layer is on.
        /// </summary>
        public void OnMapReady(GoogleMap map)
        {
            this.map = map;

            this.map.UiSettings.MyLocationButtonEnabled = false;
            if (this.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                this.map.MyLocationEnabled = true;

                HandleKnownLocation();
            }
        }

        /// <summary>
        /// Uses only the cached fix and starts no new location request. A null result still
        /// overwrites currentLocation and skips the search. Every exception is swallowed, so a
        /// failure shows nothing to the user.
        /// </summary>
        private async Task HandleKnownLocation()
        {
            try
            {
                currentLocation = await Geolocation.GetLastKnownLocationAsync();

                if(currentLocation != null)
                {
                    LoadAvailableServices();

                    // map can still be null here when the permission path finishes before
                    // OnMapReady.
                    map?.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(currentLocation.Latitude, currentLocation.Longitude), LocationUtils.MAP_ZOOM));
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
            }
            catch (FeatureNotEnabledException fneEx)
            {
            }
            catch (PermissionException pEx)
            {
            }
            catch (Exception ex)
            {
                // Unable to get location
            }
        }

        /// <summary>
        /// Does nothing when the layout has no map fragment, so map then stays null. TouchDown
        /// stops the scroll view from taking the gesture and TouchUp hands it back, and
        /// GetMapAsync(this) leads to OnMapReady.
        /// </summary>
        private void SetupMapIfNeeded()
        {
            var mapFragment = (TouchableMapFragment) SupportFragmentManager.FindFragmentById(Resource.Id.map);
            if (mapFragment != null)
            {
                mapFragment.TouchUp += delegate (object sender, EventArgs args)
                {
                    _hsv.RequestDisallowInterceptTouchEvent(false);
                };

                mapFragment.TouchDown += delegate (object sender, EventArgs args)
                {
                    _hsv.RequestDisallowInterceptTouchEvent(true);
                };

                mapFragment.GetMapAsync(this);
            }
        }

        /// <summary>
        /// Moves the search centre to the first geocoder match for the picked place name. If
        /// nothing matches, nothing changes; a failed lookup shows its error.
        /// </summary>
        private async void SetGeoLocationData(string location)
        {
            Geocoder geocoder = new Geocoder(this);
            // This is a blocking network lookup limited to one result, so it runs off the UI
            // thread.
            IList<Android.Locations.Address> addressList;
            try
            {
                addressList = await Task.Run(() => geocoder.GetFromLocationName(location, 1));
            }
            catch (Java.IO.IOException e)
            {
                ErrorDialog.Show(this, Resources.GetString(Resource.String.Error), e.Message);
                return;
            }
            if (addressList.Count > 0)
            {
                // Both branches take the first match as the new centre, either by editing the
                // existing location in place or by creating one. map is used without a null check,
                // so this path expects OnMapReady to have run.
                if (currentLocation != null)
                {
                    currentLocation.Latitude = addressList[0].Latitude;
                    currentLocation.Longitude = addressList[0].Longitude;

                    map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(addressList[0].Latitude, addressList[0].Longitude), LocationUtils.MAP_ZOOM));
                    searchEditText.Text = location;
                    LoadAvailableServices();
                }
                else
                {
                    currentLocation = new Xamarin.Essentials.Location(addressList[0].Latitude, addressList[0].Longitude);
                    map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(addressList[0].Latitude, addressList[0].Longitude), LocationUtils.MAP_ZOOM));
                    searchEditText.Text = location;
                    LoadAvailableServices();
                }
            }
        }

        /// <summary>
        /// Shows an error and sends nothing without a centre. Otherwise it sends the Type of each
        /// active service: with both active the types are ["hospital", "pharmacy"], with only the
        /// second ["pharmacy"], and with none an empty array.
        /// </summary>
        public void LoadAvailableServices()
        {
            if (currentLocation == null)
            {
                ErrorDialog.Show(this, Resources.GetString(Resource.String.MensajeErrors_NeedUserLocation), Resources.GetString(Resource.String.LocationCannotBeCero));
                return;
            }

            var requestHandler = new RequestHandler<NearbyResponse>(OnNearbySuccess, OnNearbyError);
            
            List<ServiceData> servicesData = listAdapter.AvailableServices.FindAll(service => service.Active == true);

            string[] availableTypes = new string[servicesData.Count];
            for (int i = 0; i < servicesData.Count; i++)
                availableTypes[i] = servicesData[i].Type;


            HealthBooking.BL.EntityManagers.SearchManager.NearBy(availableTypes, currentLocation.Latitude, currentLocation.Longitude, SEARCH_RADIUS, requestHandler);
        }

        /// <summary>
        /// Only writes the message to the console, and the markers already on the map stay.
        /// </summary>
        private void OnNearbyError(RequestError error)
        {
            Console.WriteLine(error.Message);
        }

        /// <summary>
        /// Draws one marker per result.
        /// </summary>
        private void OnNearbySuccess(NearbyResponse response)
        {
            // Each successful response replaces all markers. Before the map is ready nothing is
            // drawn; OnMapReady searches again.
            map?.Clear();
            for (int i = 0; i < response.results.Count; i++)
            {
                GResult loc = response.results[i];

                MarkerOptions markerOptions = new MarkerOptions();

                string title = loc.Name;
                string snippet = loc.Vicinity;
                LatLng latLng = new LatLng(loc.Geometry.Location.Lat, loc.Geometry.Location.Lng);

                markerOptions.SetPosition(latLng);
                // The title joins name and vicinity, as in "Name : Vicinity".
                markerOptions.SetTitle(title + " : " + snippet);
                // A result whose types include "pharmacy" gets the store icon, and every other
                // result the hospital icon.
                markerOptions.SetIcon(BitmapDescriptorFactory.FromResource(loc.Types.Contains("pharmacy") ? Resource.Mipmap.ic_store : Resource.Mipmap.ic_hospital));

                map?.AddMarker(markerOptions);
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Sizes the list to its full content so it never scrolls inside the outer scroll view. It
        /// counts every group row, plus the children of each group that will be open after the
        /// click, meaning groups that are expanded and not the clicked one, or collapsed and the
        /// clicked one. For example, clicking a collapsed group 0 with two children adds both child
        /// heights. Rows are measured at the list's exact width with an unspecified height (0).
        /// This also replaces the listAdapter field with the view's adapter.
        /// </summary>
        public void SetListViewHeight(ExpandableListView listView, int group)
        {
            listAdapter = (ExpandableServiceListAdapter)listView.ExpandableListAdapter;
            int totalHeight = 0;
            int desiredWidth = View.MeasureSpec.MakeMeasureSpec(listView.Width, MeasureSpecMode.Exactly);
            for (int i = 0; i < listAdapter.GroupCount; i++)
            {
                    View groupItem = listAdapter.GetGroupView(i, false, null, listView);
                    groupItem.Measure(desiredWidth, 0);

                    totalHeight += groupItem.MeasuredHeight;

                    if (((listView.IsGroupExpanded(i)) && (i != group)) || ((!listView.IsGroupExpanded(i)) && (i == group)))
                    {
                        for (int j = 0; j < listAdapter.GetChildrenCount(i); j++)
                        {
                            View listItem = listAdapter.GetChildView(i, j, false, null, listView);
                            listItem.Measure(desiredWidth, 0);

                            totalHeight += listItem.MeasuredHeight;
                        }
                    }
            }

            ViewGroup.LayoutParams layoutParams = listView.LayoutParameters;
            // One divider between each pair of groups, so with the single group here the divider
            // adds nothing.
            var height = totalHeight  + (listView.DividerHeight * (listAdapter.GroupCount - 1));
            layoutParams.Height = height;
            listView.LayoutParameters = layoutParams;
            listView.RequestLayout();
        }

        #endregion

        #region IOnGroupClickListener

        /// <summary>
        /// The height is computed before the list toggles the group, which is why SetListViewHeight
        /// predicts the state after the click. Returning false lets the list still expand or
        /// collapse the group itself.
        /// </summary>
        public bool OnGroupClick(ExpandableListView parent, View clickedView, int groupPosition, long id)
        {
            SetListViewHeight(parent, groupPosition);

            return false;
        }


        #endregion
    }
}
