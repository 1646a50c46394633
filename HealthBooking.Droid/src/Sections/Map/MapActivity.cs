/*
 * Shows a country on a map with five groups of alerts for it: security, health, civil, terrorism
 * and travel. The country comes from one of three places: the active user's saved search history,
 * a reverse geocode of the device's last known location, or a picker activity. Those routes reach
 * SetGeoLocationData or LoadAvailableAlerts, and LoadAvailableAlerts awaits five AlertManager
 * requests one after another. Each success or error callback replaces one warning list field, and
 * the lists held after the last await are bound to the expandable list. A shared loading dialog is
 * shown by HandleLocationResult and dismissed by the callbacks or by the no-data path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Fragment = Android.Support.V4.App.Fragment;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Alerts;
using HealthBooking.BL.Models.Appointements;
using HealthBooking.DAL;
using HealthBooking.DAL.Models.Alerts;
using HealthBooking.Droid.Models;
using HealthBooking.DAL.Base;
using HealthBooking.Droid.Support.Adapters;
using HealthBooking.Droid.Support.Utils;
using Xamarin.Essentials;
using HealthBooking.Droid.Support.UI;
using Android.Text;
using Android.Graphics;

namespace HealthBooking.Droid.Sections.Map
{
    [Activity(
        Label = "MapActivity",
        Theme = "@style/HealthBooking.Base",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.StateHidden | SoftInput.AdjustResize)]
    public class MapActivity : FragmentActivity, IOnMapReadyCallback, ExpandableListView.IOnGroupClickListener
    {
        /// <summary>
        /// Zoom level used by every camera move in this activity, whether it comes from a chosen
        /// country, a saved search or OnMapReady.
        /// </summary>
        const int MAP_ZOOM = 7;
        /// <summary>
        /// REQUEST_COUNTRY matches the picker result in OnActivityResult and REQUEST_LOCATION
        /// matches the permission result in OnRequestPermissionsResult, so the two values must stay
        /// distinct.
        /// </summary>
        const int REQUEST_COUNTRY = 101;
        const int REQUEST_LOCATION = 102;

        /// <summary>
        /// Created in OnCreate before the permission check starts, because HandleLocationResult can
        /// call Show on it straight away.
        /// </summary>
        private LoadingDialog loading;
        /// <summary>
        /// Each list backs one group of the alert list. Callbacks assign a new list instead of
        /// clearing the old one, so an adapter built earlier keeps its previous lists until
        /// LoadAvailableAlerts builds a new adapter.
        /// </summary>
        private List<AlertData> securityWarnings = new List<AlertData>();
        private List<AlertData> healthWarnings = new List<AlertData>();
        private List<AlertData> civilWarnings = new List<AlertData>();
        private List<AlertData> terrorismWarnings = new List<AlertData>();
        private List<AlertData> travelWarnings = new List<AlertData>();
        private ExpandableListAdapter listAdapter;
        private ExpandableListView expListView;
        private EditText searchEditText;

        /// <summary>
        /// Scroll container around the map; the map fragment's touch events switch whether it may
        /// intercept touches.
        /// </summary>
        private NestedScrollView _hsv;
        private Xamarin.Essentials.Location currentLocation;
        private Android.Locations.Address currentAddress;
        /// <summary>
        /// Null until OnMapReady runs, so camera moves made through map?. before then are skipped.
        /// </summary>
        private GoogleMap map;

        #region Override Methods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            SetContentView(Resource.Layout.View_Info_Map);
            _hsv = FindViewById<NestedScrollView>(Resource.Id.mainNestedScrollView);

            SetupMapIfNeeded();

            expListView = FindViewById<ExpandableListView>(Resource.Id.expandableListView);
            searchEditText = FindViewById<EditText>(Resource.Id.searchEditText);
            ImageButton backButton = FindViewById<ImageButton>(Resource.Id.Button_Back);

            // The search field acts as a button: a click opens the country picker instead of
            // letting the user type.
            searchEditText.Click += SearchEditText_Click;
            backButton.Click += ImgBack_Click;

            loading = new LoadingDialog();

            // Not awaited, so OnCreate returns while the permission check, and any location lookup
            // and alert loading that follow from it, carry on by themselves.
            GetLocationPermissionAsync();
        }
        private void SearchEditText_Click(object sender, EventArgs e)
        {
            // An empty PreSelection array is passed, and the chosen name comes back to
            // OnActivityResult as the "CountryName" extra under REQUEST_COUNTRY.
            Intent i = new Intent(this, typeof(Support.UI.CountryListActivity));
            i.PutExtra("PreSelection", new string[] { });
            StartActivityForResult(i, REQUEST_COUNTRY);
        }
        private void ImgBack_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// With the permission already granted it goes straight to HandleLocationResult. Otherwise
        /// it requests the permission, and when Android says a rationale should be shown, the
        /// request waits for the OK action of an indefinite snackbar. The answer arrives in
        /// OnRequestPermissionsResult.
        /// </summary>
        async Task GetLocationPermissionAsync()
        {
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                await HandleLocationResult();
            }
            else
            {
                if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
                {
                    Snackbar.Make(expListView, Resources.GetString(Resource.String.PermissionLocationRationale), Snackbar.LengthIndefinite)
                        .SetAction("OK", v =>
                        {
                            RequestPermissions(LocationUtils.PermissionsLocation, REQUEST_LOCATION);
                        })
                        .Show();
                }
                else
                {
                    RequestPermissions(LocationUtils.PermissionsLocation, REQUEST_LOCATION);
                }
            }
        }
        /// <summary>
        /// Only the first grant result is checked. A grant goes directly to GetCountry, so this
        /// path ignores saved search history and does not show the loading dialog. A denial or an
        /// empty result array shows the rationale text in an error dialog.
        /// </summary>
        public override async void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == REQUEST_LOCATION)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    Snackbar.Make(expListView, Resources.GetString(Resource.String.PermissionLocationGranted), BaseTransientBottomBar.LengthLong).Show();
                    await GetCountry();
                }
                else
                {
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.Oops), Resources.GetString(Resource.String.PermissionLocationRationale));
                }
            }
        }
        /// <summary>
        /// Acts only on an OK result from the country picker that carries "CountryName"; any other
        /// result is passed to the base class and otherwise ignored.
        /// </summary>
        protected async override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == Android.App.Result.Ok && requestCode == REQUEST_COUNTRY && data.HasExtra("CountryName"))
            {
                string loc = data.GetStringExtra("CountryName");
                this.searchEditText.Text = loc;

                // With an active user the choice is saved first, so HandleLocationResult finds it
                // as SearchHistory and loads that country with the loading dialog shown. Without
                // one the name goes straight to SetGeoLocationData with an empty code, which
                // LoadAvailableAlerts then looks up.
                if (UserManager.Instance.HasActiveUser)
                {
                    var user = UserManager.Instance.ActiveUser;
                    user.SetSearchHistory(loc);

                    await HandleLocationResult();
                }
                else
                {
                    SetGeoLocationData(loc, string.Empty);
                }
            }
        }
        #endregion

        #region Location Method
        /// <summary>
        /// Prefers the active user's saved search over the device location, and falls back to
        /// GetCountry when there is no user or the history is empty. The loading dialog is shown
        /// first in every case.
        /// </summary>
        async Task HandleLocationResult()
        {
            loading.Show(SupportFragmentManager, "LoadingDialog");

            if (UserManager.Instance.HasActiveUser)
            {
                var user = UserManager.Instance.ActiveUser;
                if (!string.IsNullOrEmpty(user.SearchHistory))
                {
                    SetGeoLocationData(user.SearchHistory, string.Empty);
                }
                else
                {
                    await GetCountry();
                }
            }
            else
            {
                await GetCountry();
            }
        }
        /// <summary>
        /// Every failure ends in LoadAvailableAlerts with a null country, which dismisses the
        /// loading dialog and shows the no-data dialog. That covers an unsupported or disabled
        /// feature, a missing permission and any other exception.
        /// </summary>
        async Task GetCountry()
        {
            try
            {
                // Uses only the last cached fix, so this is null when the device has none, which
                // gets the no-data dialog.
                currentLocation = await Geolocation.GetLastKnownLocationAsync();

                if (currentLocation != null)
                {
                    // A null address passes a null name and code on, and the null name then ends
                    // in the same no-data dialog inside LoadAvailableAlerts.
                    currentAddress = await LocationUtils.ReverseGeocodeCurrentLocation(this, new LatLng(currentLocation.Latitude, currentLocation.Longitude));
                    SetGeoLocationData(currentAddress?.CountryName, currentAddress?.CountryCode);
                }
                else
                {
                    await LoadAvailableAlerts(null, null);
                }
            }
            catch (FeatureNotSupportedException)
            {
                await LoadAvailableAlerts(null, null);
            }
            catch (FeatureNotEnabledException)
            {
                await LoadAvailableAlerts(null, null);
            }
            catch (PermissionException)
            {
                await LoadAvailableAlerts(null, null);
            }
            catch (Exception)
            {
                await LoadAvailableAlerts(null, null);
            }
        }
        /// <summary>
        /// Overload for a stored location with coordinates. A null location gets the no-data
        /// dialog. Otherwise the name is saved to the active user's history, the camera moves to
        /// the coordinates and the hint is set, and alerts load without being awaited.
        /// </summary>
        private void SetGeoLocationData(BL.Models.Appointements.Location location)
        {
            if (location == null)
            {
                loading?.Dismiss();
                ErrorDialog.Show(this, Resources.GetString(Resource.String.NoHostiles), Resources.GetString(Resource.String.ErrorContent));
                return;
            }

            if (UserManager.Instance.HasActiveUser)
            {
                var user = UserManager.Instance.ActiveUser;
                user.SetSearchHistory(location.Name);
            }

            map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(location.Latitude, location.Longitude), MAP_ZOOM));
            // For example, a location named Peru with an AlertsTitle string of Alerts gives the
            // hint "Peru (Alerts)".
            searchEditText.Hint = location.Name + " (" + Resources.GetString(Resource.String.AlertsTitle) + ")";

            LoadAvailableAlerts(location.Name, location.CountryCode);
        }
        /// <summary>
        /// The camera moves only to a country that appears by exact name in the bundled country
        /// list.
        /// </summary>
        private void SetGeoLocationData(string location, string countryCode)
        {
            // Matching uses ==, so the name must agree exactly, including case and spacing, with
            // an entry in the list read through Assets.
            var countryList = CountryListInfoRepository.GetCountries(Assets);
            var locationInfo = countryList.Find(country => country.Name == location);

            // map is only assigned in OnMapReady, which moves the camera to a country shown before.
            if (locationInfo != null)
                map?.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(locationInfo.Latitude, locationInfo.Longitude), MAP_ZOOM));
            // The text is set even when no country matched, so the field shows whatever name
            // arrived.
            searchEditText.Text = location;

            // Not awaited, so this method returns before the alert requests finish; an empty
            // country code is filled in by LoadAvailableAlerts.
            LoadAvailableAlerts(location, countryCode);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The requests run one after another in a fixed order, and each RequestHandler routes its
        /// result to a success or error callback that replaces one list field. The dictionary is
        /// built only after the last await, so it takes whatever list each field holds at that
        /// point. A new adapter replaces the old one on every call.
        /// </summary>
        async Task LoadAvailableAlerts(string country, string countryCode)
        {
            // Reached when location lookup failed or the reverse geocode gave no name. The loading
            // dialog is closed here because no request callback will run to dismiss it.
            if (string.IsNullOrEmpty(country))
            {
                loading?.Dismiss();
                ErrorDialog.Show(this, Resources.GetString(Resource.String.NoHostiles), Resources.GetString(Resource.String.ErrorContent));
                return;
            }

            // The picker and saved-history paths pass an empty code, so the code is looked up by
            // name in the bundled country list.
            if (string.IsNullOrEmpty(countryCode))
            {
                countryCode = CountryListInfoRepository.GetCountryCode(Assets, country);
            }

            var securityHandler = new RequestHandler<TerrorismResponse>(OnSecurityLoadingSuccess, OnSecurityLoadingError);
            await AlertManager.GetSecurityAlertsForCountry(countryCode, securityHandler);

            var civilHandler = new RequestHandler<TerrorismResponse>(OnCivilLoadingSuccess, OnCivilLoadingError);
            await AlertManager.GetCivilAlertsForCountry(countryCode, civilHandler);

            // The health request is the only one sent with both the country name and the code; the
            // other four use the code alone.
            AlertRequest request = new AlertRequest(country, countryCode);
            var handler = new RequestHandler<AlertResponse>(OnAlertLoadingSuccess, OnAlertLoadingError);
            await AlertManager.GetAlertsForCountry(request, handler);

            var terrorismHandler = new RequestHandler<TerrorismResponse>(OnTerrorismLoadingSuccess, OnTerrorismLoadingError);
            await AlertManager.GetTerrorismAlertsForCountry(countryCode, terrorismHandler);

            var travelHandler = new RequestHandler<TravelAdvisoryResponse>(OnTravelAdvisoryLoadingSuccess, OnTravelAdvisoryLoadingError);
            await AlertManager.GetTravelAdvisoryForCountry(countryCode, travelHandler);

            Dictionary<string, List<AlertData>> expandableListDetail = new Dictionary<string, List<AlertData>>();
            expandableListDetail.Add(Resources.GetString(Resource.String.AlertsSecurity), securityWarnings);
            expandableListDetail.Add(Resources.GetString(Resource.String.AlertsHealth), healthWarnings);
            expandableListDetail.Add(Resources.GetString(Resource.String.AlertsCivil), civilWarnings);
            expandableListDetail.Add(Resources.GetString(Resource.String.AlertsTerrorism), terrorismWarnings);
            expandableListDetail.Add(Resources.GetString(Resource.String.AlertsTravel), travelWarnings);

            listAdapter = new ExpandableListAdapter(this, expandableListDetail);
        
            expListView.SetAdapter(listAdapter);
            // Set on each load; OnGroupClick uses it to stop empty groups from expanding and to
            // resize the list.
            expListView.SetOnGroupClickListener(this);
        }

        /// <summary>
        /// Each error callback empties its own group and dismisses the loading dialog, so a failed
        /// request still shows its group, just with no entries.
        /// </summary>
        private void OnSecurityLoadingError(RequestError error)
        {
            securityWarnings = new List<AlertData>();
            loading?.Dismiss();
        }
        private void OnSecurityLoadingSuccess(TerrorismResponse response)
        {
            // The list is reset before the empty check, so a missing or empty response clears the
            // group; that early return comes before the dismiss call.
            securityWarnings = new List<AlertData>();
            if (response == null || response.results == null || !response.results.Any())
            {
                return;
            }

            // Keeps at most four items. The counter rises after each add and the loop stops once
            // it passes 3, so from ten results only the first four are kept.
            int counter = 0;
            foreach (var item in response.results)
            {
                // The colour comes from relevance cast to int, while the label uses relevance's
                // own ToString; the description fills both the second and the fifth argument.
                Android.Graphics.Color color = AlertData.ExtractColorFromAlert(this, (int)item.relevance);
                securityWarnings.Add(new AlertData("Alert Level " + item.relevance.ToString(), item.description, item.title, item.updated.ToLongDateString(), item.description, color));

                counter++;

                if (counter > 3)
                    break;
            }

            loading?.Dismiss();
        }

        private void OnCivilLoadingError(RequestError error)
        {
            civilWarnings = new List<AlertData>();
            loading?.Dismiss();
        }
        private void OnCivilLoadingSuccess(TerrorismResponse response)
        {
            civilWarnings = new List<AlertData>();
            if (response == null || response.results == null || !response.results.Any())
            {
                return;
            }

            int counter = 0;
            foreach (var item in response.results)
            {
                Android.Graphics.Color color = AlertData.ExtractColorFromAlert(this, (int)item.relevance);
                civilWarnings.Add(new AlertData("Alert Level " + item.relevance.ToString(), item.description, item.title, item.updated.ToLongDateString(), item.description, color));

                counter++;

                // Same pattern as the security callback, but the loop stops once the counter
                // passes 2, so at most three civil alerts are kept.
                if (counter > 2)
                    break;
            }

            loading?.Dismiss();
        }

        private void OnTerrorismLoadingError(RequestError error)
        {
            terrorismWarnings = new List<AlertData>();
            loading?.Dismiss();
        }
        private void OnTerrorismLoadingSuccess(TerrorismResponse response)
        {
            terrorismWarnings = new List<AlertData>();
            if (response == null || response.results == null || !response.results.Any())
            {
                return;
            }

            // Unlike the security and civil callbacks, this one keeps every terrorism result with
            // no cap.
            foreach (var item in response.results)
            {
                Android.Graphics.Color color = AlertData.ExtractColorFromAlert(this, (int)item.relevance);
                terrorismWarnings.Add(new AlertData("Alert Level " + item.relevance.ToString(), item.description, item.title, item.updated.ToLongDateString(), item.description, color));
            }

            loading?.Dismiss();
        }

        private void OnTravelAdvisoryLoadingError(RequestError error)
        {
            travelWarnings = new List<AlertData>();
            loading?.Dismiss();
        }
        private void OnTravelAdvisoryLoadingSuccess(TravelAdvisoryResponse response)
        {
            Dictionary<string, CountryData> data = response.data;
            // Only the first country in the response is used; with none the group is cleared.
            if (data == null || !data.Any())
            {
                travelWarnings = new List<AlertData>();
                return;
            }
            KeyValuePair<string, CountryData> countryData = data.First();
            Advisory advisory = countryData.Value.advisory;

            // The advisory's score both picks the colour and forms the "Alert Level" label, and
            // its message fills both the title slot and the description slot.
            Android.Graphics.Color color = AlertData.ExtractColorFromAlert(this, advisory.score);
            travelWarnings = new List<AlertData>()
            {
                new AlertData("Alert Level " + advisory.score.ToString(), advisory.source, advisory.message, advisory.updated, advisory.message, color)
            };

            loading?.Dismiss();
        }

        private void OnAlertLoadingError(RequestError error)
        {
            healthWarnings = new List<AlertData>();
            loading?.Dismiss();
        }
        private void OnAlertLoadingSuccess(AlertResponse response)
        {
            List<FeedItem> items = response.Alerts;
            healthWarnings = new List<AlertData>();
            // Every feed item is kept in feed order. Level and notice come from each item's
            // HTMLContainer, while title, publish date and description come from the item itself.
            foreach (var item in items)
            {
                Android.Graphics.Color color = AlertData.ExtractColorFromAlert(this, item.HTMLContainer.Level);

                AlertData alert = new AlertData(item.HTMLContainer.Level, item.HTMLContainer.Notice, item.Title, item.PubDate, item.Description, color);
                healthWarnings.Add(alert);
            }

            loading?.Dismiss();
        }
        #endregion

        #region private Methods
        /// <summary>
        /// Wires the map fragment only if the layout contains it; when it is absent, no map is
        /// requested here and map stays null.
        /// </summary>
        void SetupMapIfNeeded()
        {
            var mapFrag = (TouchableMapFragment)SupportFragmentManager.FindFragmentById(Resource.Id.approducts_map);
            if (mapFrag != null)
            {
                // Restrain transparent actions if map touched
                mapFrag.TouchUp += (object sender, EventArgs args) => { _hsv.RequestDisallowInterceptTouchEvent(false); };
                // While a finger is down on the map, the scroll view is told not to intercept
                // touches, and on release it may intercept again, so a touch that starts on the
                // map is not taken over by the scroll view.
                mapFrag.TouchDown += (object sender, EventArgs args) => { _hsv.RequestDisallowInterceptTouchEvent(true); };
                mapFrag.GetMapAsync(this);
            }
        }

        /// <summary>
        /// All gestures and the my-location button are turned off, so the user cannot pan or zoom
        /// and the camera moves only through code.
        /// </summary>
        public void OnMapReady(GoogleMap map)
        {
            this.map = map;
            this.map.UiSettings.MyLocationButtonEnabled = false;
            this.map.UiSettings.SetAllGesturesEnabled(false);

            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                // The location layer runs only when permission was already granted; the country is
                // loaded by GetLocationPermissionAsync or the permission result path, so only the
                // camera is moved here, to a country shown before the map was ready.
                this.map.MyLocationEnabled = true;
                var locationInfo = CountryListInfoRepository.GetCountries(Assets).Find(country => country.Name == searchEditText?.Text);
                if (locationInfo != null)
                    this.map.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(locationInfo.Latitude, locationInfo.Longitude), MAP_ZOOM));
            }
        }
        #endregion

        #region ExpandableList Methods
        /// <summary>
        /// Sets the list view's height to the total of every row that will be visible once the
        /// clicked group toggles. OnGroupClick calls this before the default expand or collapse
        /// takes place.
        /// </summary>
        public void SetListViewHeight(ExpandableListView listView, int group)
        {
            // Also replaces the listAdapter field with the list's current adapter.
            listAdapter = (ExpandableListAdapter)listView.ExpandableListAdapter;
            int totalHeight = 0;
            // Each row is measured at the list's exact width; the 0 height spec is the unspecified
            // mode, so each row reports its natural height.
            int desiredWidth = View.MeasureSpec.MakeMeasureSpec(listView.Width, MeasureSpecMode.Exactly);

            for (int i = 0; i < listAdapter.GroupCount; i++)
            {
                View groupItem = listAdapter.GetGroupView(i, false, null, listView);
                groupItem.Measure(desiredWidth, 0);

                totalHeight += groupItem.MeasuredHeight;

                // Counts a group's children when the group is expanded and not clicked, or
                // collapsed and clicked, which is its state after the toggle.
                if (listView.IsGroupExpanded(i) && i != group
                    || !listView.IsGroupExpanded(i) && i == group)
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
            // One divider sits between each pair of groups. Example: five 48-pixel groups, a
            // 1-pixel divider, and a clicked collapsed group with three 60-pixel children give 240
            // + 180 + 4 = 424.
            int height = totalHeight
                    + (listView.DividerHeight * (listAdapter.GroupCount - 1));

            layoutParams.Height = height;
            listView.LayoutParameters = layoutParams;
            listView.RequestLayout();
        }
        /// <summary>
        /// Returning false lets the list expand or collapse the group as usual after the height is
        /// set. Returning true consumes the click, so a group with no warnings never expands.
        /// </summary>
        public bool OnGroupClick(ExpandableListView parent, View clickedView, int groupPosition, long id)
        {
            int count = ((ExpandableListAdapter)parent.ExpandableListAdapter).GetWarningCount(groupPosition);
            if (count > 0)
            {
                SetListViewHeight(parent, groupPosition);
                return false;
            }
            return true;
        }
        #endregion
    }
}
