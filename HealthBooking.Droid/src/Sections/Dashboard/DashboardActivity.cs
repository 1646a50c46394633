/*
 * Shows a search screen for booking either a doctor appointment slot or a home-visit service, with
 * results shown as a list grouped by day and as markers on a map. OnCreate binds the views, reads
 * the slot type from the intent and the saved filter preferences, then starts the location
 * permission check that triggers the first search. OnSearch sends DOCTOR_AT_HOME to
 * SearchForServices and every other type to Search. The search criteria live in shared fields
 * (locationText, location, dateString, specialty, languages, filterData, type), which the clear
 * buttons and OnActivityResult update before each new search. Each search sets the searching flag
 * and shows the loading dialog, and the success or error callback rebuilds doctorList, the adapter
 * and the markers before clearing the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Gms.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Internal;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Firebase.Analytics;
using Firebase.Iid;
using HealthBooking.BL;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Enum;
using HealthBooking.BL.Models.Appointements;
using HealthBooking.BL.Models.Generic;
using HealthBooking.BL.Models.Search;
using HealthBooking.BL.Models.Services;
using HealthBooking.BL.Models.Users;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Search;
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Sections.Appointment;
using HealthBooking.Droid.Sections.Availability;
using HealthBooking.Droid.Sections.Calender;
using HealthBooking.Droid.Sections.History;
using HealthBooking.Droid.Sections.Home;
using HealthBooking.Droid.Sections.Menu;
using HealthBooking.Droid.Sections.Notification;
using HealthBooking.Droid.Sections.Profile;
using HealthBooking.Droid.Sections.Registration;
using HealthBooking.Droid.Sections.SearchList;
using HealthBooking.Droid.Sections.SignIn;
using HealthBooking.Droid.Support.Adapters;
using HealthBooking.Droid.Support.Services;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using StringUtils = HealthBooking.Droid.Support.Utils.StringUtils;
using HealthBooking.Utilities.Models;
using Newtonsoft.Json;
using WindowsAzure.Messaging;
using Xamarin.Essentials;
using Location = HealthBooking.BL.Models.Appointements.Location;
using FilterData = HealthBooking.Droid.Models.FilterData;
using UserManager = HealthBooking.BL.EntityManagers.UserManager;
using Task = System.Threading.Tasks.Task;

namespace HealthBooking.Droid.Sections.Dashboard
{
    /// <summary>
    /// Locks the screen to portrait, pans rather than resizes when the keyboard opens, and keeps
    /// the keyboard hidden on entry.
    /// </summary>
    [Android.App.Activity(Label = "ProfileSearchActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateHidden)]
    public class DashboardActivity : AppCompatActivity, IOnMapReadyCallback, View.IOnClickListener, GoogleMap.IOnMarkerClickListener, GoogleMap.IOnMapLoadedCallback, IOnSuccessListener
    {
        /// <summary>
        /// Log tag for the push-registration debug lines; it is built from the SplashActivity type
        /// name, not from this class.
        /// </summary>
        private static readonly string TAG = "X:" + typeof(SplashActivity).Name;

        /// <summary>
        /// Created in OnCreate; every search start shows it and every success or error callback
        /// dismisses it.
        /// </summary>
        private LoadingDialog loading;
        
        private DrawerLayout drawerLayout;

        /// <summary>
        /// True while the full search form is expanded. OpenNearMeView sets it false and
        /// LocationSearchForm_Click sets it back, and each switch moves relativeExp below
        /// gridSearch or gridLayout accordingly.
        /// </summary>
        private bool searchOpen = true;

        private BottomNavigationView _navigationView;

        /// <summary>
        /// Rebuilt from scratch by every search callback and set on searchRecyclerView; it receives
        /// the distinct result dates and doctorList.
        /// </summary>
        private ProfileListviewAdapter listAdapter;
        private RecyclerView             searchRecyclerView;

        private ImageView imgMap;
        private ImageView imgList;
        private ImageView imgFilter;

        private GridLayout     gridLayout;
        private ImageView      arrowImageView;
        private RelativeLayout relativeExp;
        private View           viewMap;
        /// <summary>
        /// Null until OnMapReady delivers the map; every use checks for null first, so results that
        /// arrive earlier get no markers.
        /// </summary>
        private GoogleMap      map;
        private ImageView      imageMenu;
        private TextView       textViewMap;
        private TextView       textViewList;
        private TextView       textViewFilter;

        private GridLayout gridSearch;
        private TextView   textViewLocation;
        private TextView   textViewDate;
        private TextView   textViewSpecialization;
        private TextView   textViewLanguage;
        private ImageView  imageViewClearNearme;
        private ImageView  imageViewClearDate;
        private ImageView  imageViewClearSpecialization;
        private ImageView  imageViewClearLanguage;
        private ImageView  imageViewLocation;
        private RelativeLayout mapContainer;

        /// <summary>
        /// Prevents overlapping requests: Search and SearchForServices return early while it is
        /// set, and only the success and error callbacks clear it.
        /// </summary>
        private bool           searching = false;
        /// <summary>
        /// DOCTOR_AT_HOME sends searches to SearchForServices; any other value goes to Search and
        /// is sent in the request. It is set from the intent, then from the saved filter type, then
        /// from FilterActivity results.
        /// </summary>
        private SlotType       type = SlotType.NONE;

        /// <summary>
        /// Specialty display names handed to SpecializationListActivity. For the home-visit type it
        /// holds the single GEP entry; otherwise it is null until the specialties request answers,
        /// and empty after an error.
        /// </summary>
        List<string>      specialtyList;
        /// <summary>
        /// Location sent with slot searches. HandleKnownLocation and clearing the near-me field set
        /// it to device coordinates with empty names; Search overwrites its Name with locationText
        /// and, for a typed address, its coordinates.
        /// </summary>
        private Location       location;
        /// <summary>
        /// Device position from the last known location, or null when unknown. It is used for
        /// result distances, service wait data and centring the map.
        /// </summary>
        private Xamarin.Essentials.Location currentLocation;
        /// <summary>
        /// Bounds of the latest doctor markers, read by OnMapLoaded to fit the camera.
        /// </summary>
        private LatLngBounds   bounds;
        /// <summary>
        /// Address chosen through place autocomplete; null or empty means the search uses the
        /// device coordinates held in location.
        /// </summary>
        private string         locationText;
        /// <summary>
        /// Language app codes sent with both kinds of search. The list starts from the active
        /// user's languages, is replaced by the language picker, and is an empty array after
        /// clearing.
        /// </summary>
        private string[]       languages;
        /// <summary>
        /// Specialty app code, not the display name; null or empty sends no specialty filter.
        /// </summary>
        private string         specialty;
        /// <summary>
        /// Date text returned by CalenderActivity; DateUtils.GetStartAndEndDates turns it into the
        /// start and end of the searched range.
        /// </summary>
        private string         dateString;
        /// <summary>
        /// Four entries in a fixed order: availability, cost, proximity, rating. Search reads them
        /// by index 0 to 3, so any list returned by FilterActivity has to keep that order.
        /// </summary>
        private List<FilterData> filterData;
        /// <summary>
        /// Last request built by Search, kept after the call.
        /// </summary>
        private SearchRequest    searchRequest;

        /// <summary>
        /// Results in adapter order. Map markers carry their index in this list as their tag, so
        /// the list is replaced together with a redraw of the markers.
        /// </summary>
        private List<DoctorData> doctorList = new List<DoctorData>();

        /// <summary>
        /// Binds views and handlers, restores the search settings and filters, then starts the
        /// location check that triggers the first search.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout has to be set before the FindViewById calls below can find the views.
            SetContentView(Resource.Layout.activity_dashboard);

            mapContainer = FindViewById<RelativeLayout>(Resource.Id.relativeLsit);
            imageMenu = FindViewById<ImageView>(Resource.Id.imageMenu);

            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);

            _navigationView = FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);

            searchRecyclerView = FindViewById<RecyclerView>(Resource.Id.lvSearch);

            gridLayout = FindViewById<GridLayout>(Resource.Id.gridLayout);
            arrowImageView = FindViewById<ImageView>(Resource.Id.imageArrow);
            relativeExp = FindViewById<RelativeLayout>(Resource.Id.linearLayoutExpandableList);
            viewMap = FindViewById(Resource.Id.map);

            textViewMap = FindViewById<TextView>(Resource.Id.tvMap);
            textViewList = FindViewById<TextView>(Resource.Id.tvList);
            textViewFilter = FindViewById<TextView>(Resource.Id.tvFilter);

            imgMap = FindViewById<ImageView>(Resource.Id.imageMap);
            imgList = FindViewById<ImageView>(Resource.Id.imageList);
            imgFilter = FindViewById<ImageView>(Resource.Id.imageFilter);

            gridSearch = FindViewById<GridLayout>(Resource.Id.gridSearch);
            textViewLocation = FindViewById<TextView>(Resource.Id.tvNearMe);
            textViewDate = FindViewById<TextView>(Resource.Id.tvDate);
            textViewSpecialization = FindViewById<TextView>(Resource.Id.tvSpecialization);
            textViewLanguage = FindViewById<TextView>(Resource.Id.tvLanguage);

            imageViewClearNearme = FindViewById<ImageView>(Resource.Id.imageClearNearme);
            imageViewClearDate = FindViewById<ImageView>(Resource.Id.imageClearDate);
            imageViewClearSpecialization = FindViewById<ImageView>(Resource.Id.imageClearSpecialization);
            imageViewClearLanguage = FindViewById<ImageView>(Resource.Id.imageClearLanguage);
            imageViewLocation = FindViewById<ImageView>(Resource.Id.imageNearMe);

            var textViewTitle = FindViewById<TextView>(Resource.Id.textViewTitle);

            var imageBack = FindViewById<ImageView>(Resource.Id.imageBack);
            var imageArrow = FindViewById<ImageView>(Resource.Id.imageArrow);
            var relativeLocation = FindViewById<RelativeLayout>(Resource.Id.relativeLocation);
            var relativeMap = FindViewById<RelativeLayout>(Resource.Id.relativeMap);
            var relativeList = FindViewById<RelativeLayout>(Resource.Id.relativeList);
            var relativeFilter = FindViewById<RelativeLayout>(Resource.Id.relativeFilter);
            var relativeSpecialization = FindViewById<RelativeLayout>(Resource.Id.relativeSpecialization);
            var relativeDate = FindViewById<RelativeLayout>(Resource.Id.relativeDate);
            var relativeLanguage = FindViewById<RelativeLayout>(Resource.Id.relativeLanguage);
            var lineLanguage = FindViewById<ImageView>(Resource.Id.lineLanguage);

            var tvOnCall = FindViewById<TextView>(Resource.Id.tvOnCall);
            var tvProfile = FindViewById<TextView>(Resource.Id.tvProfile);
            var tvDisclaimer = FindViewById<TextView>(Resource.Id.tvDisclaimer);
            var tvContact = FindViewById<TextView>(Resource.Id.tvContactUs);
            var tvSettings = FindViewById<TextView>(Resource.Id.tvSettingsPrivacy);
            var tvAbout = FindViewById<TextView>(Resource.Id.tvAbout);
            var tvLicenses = FindViewById<TextView>(Resource.Id.tvLicenses);

            // Bottom navigation items open other sections through LoadFragment.
            _navigationView.NavigationItemSelected += NavigationView_NavigationItemSelected;

            imageBack.Click += BackButton_Click;
            imageMenu.Click += ImageMenu_Click;
            imageArrow.Click += NearMeOpenButton_Click;
            relativeMap.Click += MapButton_Click;
            relativeList.Click += ListButton_Click;
            relativeFilter.Click += FilterButton_Click;

            gridSearch.Click += GridSearch_Click;
            imageViewClearNearme.Click += ImageViewClearNearme_Click;
            imageViewClearDate.Click += ImageViewClearDate_Click;
            imageViewClearSpecialization.Click += ImageViewClearSpecialization_Click;
            imageViewClearLanguage.Click += ImageViewClearLanguage_Click;

            // The drawer menu entries share this activity's OnClick, which switches on the view
            // id; the licenses entry gets no listener.
            tvOnCall.SetOnClickListener(this);
            tvProfile.SetOnClickListener(this);
            tvDisclaimer.SetOnClickListener(this);
            tvContact.SetOnClickListener(this);
            tvSettings.SetOnClickListener(this);
            tvAbout.SetOnClickListener(this);

            // The licenses entry shows its label followed by a space and the app version string.
            tvLicenses.Text = Resources.GetString(Resource.String.menu_licenses) + " " + Xamarin.Essentials.AppInfo.VersionString;

            // Requests the map asynchronously; OnMapReady receives it later, possibly after the
            // first search results.
            SetupMapIfNeeded();

            // The list is the starting mode, so the map is hidden here and the list tab is
            // highlighted below.
            viewMap.Visibility = ViewStates.Invisible;

            // The caller passes the slot type as a JSON-serialized SlotType in the DashboardType
            // extra; HandleSignedInUser sends it on in the same form.
            type = JsonConvert.DeserializeObject<SlotType>(Intent.GetStringExtra("DashboardType"));

            loading = new LoadingDialog();

            var user = UserManager.Instance.ActiveUser;

            // Home-visit mode gets the doctor title; every other type gets the appointment title.
            textViewTitle.Text = type == SlotType.DOCTOR_AT_HOME ? GetString(Resource.String.dashboard_doctor) : GetString(Resource.String.dashboard_appointment);

            imgList.SetImageResource(Resource.Drawable.ic_list_selected);
            textViewList.SetTextColor(ContextCompat.GetColorStateList(this, Resource.Color.primary));

            // Only non-home types wire the search form rows; in home-visit mode, tapping the
            // location, date, specialization or language row opens nothing.
            if (type != SlotType.DOCTOR_AT_HOME)
            {
                relativeLocation.Click += LocationSearchForm_Click;
                relativeDate.Click += DateSearchForm_Click;
                relativeSpecialization.Click += SpecializationSearchForm_Click;
                relativeLanguage.Click += LanguageSearchForm_Click;
                // Specialties load in the background; until OnGetSpecialtiesSuccess or
                // OnGetSpecialtiesError runs, specialtyList stays null.
                var specializationRequestHandler = new RequestHandler<GetSpecialtiesResponse>(OnGetSpecialtiesSuccess, OnGetSpecialtiesError);
                SearchManager.GetAllSpecialities(specializationRequestHandler);
                // For every type except DOCTOR_AT_HOME, the type read from the intent is replaced
                // by the one saved under "filter_type". When nothing is saved, the type read from
                // the intent stays.
                type = (SlotType) Preferences.Get("filter_type", (int) type);
            } else
            {
                // Home visits drop the language row and its divider, and offer only the GEP
                // specialty, shown as the specialization hint.
                relativeLanguage.Visibility = ViewStates.Gone;
                lineLanguage.Visibility = ViewStates.Gone;
                specialtyList = LangUtils.GetSpecialtiesFromAppCodes(new List<string>{ "GEP" });
                textViewSpecialization.Hint = specialtyList[0];
            }

            // Signed-out users start with no languages; a signed-in user's languages become the
            // initial language filter and are shown joined with spaces.
            languages = user != null ? user.Languages : new string[0];
            var userLanguages = user != null ? StringUtils.GetLinkedLanguage(languages, " ") : string.Empty;
            SpannableString str = StringUtils.FormatLanguages(this, userLanguages, " ");
            textViewLanguage.SetText(str, TextView.BufferType.Spannable);
            // The clear button appears only when there are languages to clear.
            if (!string.IsNullOrEmpty(userLanguages))
            {
                imageViewClearLanguage.Visibility = ViewStates.Visible;
            }

            // Saved filter bounds; each falls back to its AppUtils default when nothing was saved
            // under its key.
            int minAvailability = Preferences.Get("filter_min_avalability", AppUtils.DEFAULT_MIN_AVAILABILITY);
            int maxAvailability = Preferences.Get("filter_max_avalability", AppUtils.DEFAULT_MAX_AVAILABILITY);
            int minCost = Preferences.Get("filter_min_cost", AppUtils.DEFAULT_MIN_COST);
            int maxCost = Preferences.Get("filter_max_cost", AppUtils.DEFAULT_MAX_COST);
            int minProximity = Preferences.Get("filter_min_proximity", AppUtils.DEFAULT_MIN_PROXIMITY);
            int maxProximity = Preferences.Get("filter_max_proximity", AppUtils.DEFAULT_MAX_PROXIMITY);
            int minRating = Preferences.Get("filter_min_rating", AppUtils.DEFAULT_MIN_RATING);
            int maxRating = Preferences.Get("filter_max_rating", AppUtils.DEFAULT_MAX_RATING);

            // On a fresh activity the list is null, so it is built here. Each entry gets its
            // title, the default range twice, the saved lower and upper values, and a unit suffix.
            if (this.filterData == null)
            {
                this.filterData = new List<FilterData> {
                    new FilterData(Resources.GetString(Resource.String.dashboard_filter_title_availability), AppUtils.DEFAULT_MIN_AVAILABILITY, AppUtils.DEFAULT_MAX_AVAILABILITY, AppUtils.DEFAULT_MIN_AVAILABILITY, AppUtils.DEFAULT_MAX_AVAILABILITY, minAvailability, maxAvailability, " h"),
                    new FilterData(Resources.GetString(Resource.String.dashboard_filter_title_cost), AppUtils.DEFAULT_MIN_COST, AppUtils.DEFAULT_MAX_COST, AppUtils.DEFAULT_MIN_COST, AppUtils.DEFAULT_MAX_COST, minCost, maxCost, "€"),
                    new FilterData(Resources.GetString(Resource.String.dashboard_filter_title_proximity), AppUtils.DEFAULT_MIN_PROXIMITY, AppUtils.DEFAULT_MAX_PROXIMITY, AppUtils.DEFAULT_MIN_PROXIMITY, AppUtils.DEFAULT_MAX_PROXIMITY, minProximity, maxProximity, " Km"),
                    new FilterData(Resources.GetString(Resource.String.dashboard_filter_title_rating), AppUtils.DEFAULT_MIN_RATING, AppUtils.DEFAULT_MAX_RATING, AppUtils.DEFAULT_MIN_RATING, AppUtils.DEFAULT_MAX_RATING, minRating, maxRating, "")};
            }

            // Turns off the shifting look of the bottom navigation before it is first shown.
            RemoveShiftMode(_navigationView);
            // Starts the first search, either right away or once a location is known.
            GetLocationPermission();
            // Requests the Firebase instance id so the device can be registered for push
            // notifications.
            DoPushCheck();
        }

        /// <summary>
        /// Registers this activity as the success listener for the instance id lookup, so OnSuccess
        /// receives the result. Exceptions raised while starting the lookup are only written to the
        /// console.
        /// </summary>
        private void DoPushCheck()
        {
            try
            {
                FirebaseInstanceId.Instance.GetInstanceId().AddOnSuccessListener(this);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
            }
        }

        /// <summary>
        /// Receives the instance id result and registers nothing for signed-out users. The token is
        /// read through Java reflection by calling getToken on the result object, and only a
        /// non-empty token is registered under the user's id.
        /// </summary>
        public void OnSuccess(Java.Lang.Object result)
        {
            if (UserManager.Instance.ActiveUser == null)
            {
                return;
            }
            var getTokenMethod = result.Class.GetMethod("getToken");
            var token = getTokenMethod.Invoke(result).ToString();
            if (!string.IsNullOrEmpty(token))
            {
                RegisterIdForPushNotifications(token, UserManager.Instance.ActiveUser.Id);
            }
        }

        /// <summary>
        /// Registers the token with the notification hub on a background thread, with the user id
        /// as its only tag, and logs the returned registration id.
        /// </summary>
        public void RegisterIdForPushNotifications(string token, string id)
        {
            try
            {
                Task.Run(() =>
                {
                    var tags = new List<string>{id};
                    var hub = NotificationHubAccess.GetInstance(this);
                    var regID = hub.Register(token, tags.ToArray()).RegistrationId;
                    Android.Util.Log.Debug(TAG, "Successful registration of ID " + regID);
                });
            }
            catch (Exception e)
            {
                Android.Util.Log.Debug(TAG, "Error RegisterIdForPushNotifications: " + e.StackTrace);
            }
        }

        /// <summary>
        /// Picks the search path from type: services for home visits, slot search for every other
        /// type.
        /// </summary>
        private void OnSearch()
        {
            if (type == SlotType.DOCTOR_AT_HOME)
            {
                SearchForServices();
            }
            else
            {
                Search();
            }
        }

        /// <summary>
        /// With fine location granted, HandleKnownLocation searches once coordinates are found.
        /// Without it, a search runs at once without device coordinates and permission is
        /// requested; if the user denied before, a persistent snackbar explains why and its OK
        /// action asks again.
        /// </summary>
        private void GetLocationPermission()
        {
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                HandleKnownLocation();
            } else
            {
                OnSearch();

                if (ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
                {
                    Snackbar.Make(searchRecyclerView, Resources.GetString(Resource.String.message_location_permission_deny), Snackbar.LengthIndefinite).SetAction("OK", (v) =>
                    {
                        RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION);
                    }).Show();
                } else
                {
                    RequestPermissions(LocationUtils.PermissionsLocation, AppCodes.REQUEST_LOCATION);
                }
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // An interrupted request answers with no results, and nothing is done.
            if (requestCode == AppCodes.REQUEST_LOCATION && grantResults.Length > 0)
            {
                // Only the first result, the fine location entry, is read. Granting runs
                // HandleKnownLocation, which searches again with device coordinates; denying shows
                // an error dialog and keeps the results already loaded.
                if (grantResults[0] == Permission.Granted)
                {
                    Snackbar.Make(searchRecyclerView, Resources.GetString(Resource.String.message_location_permission_grant), Snackbar.LengthShort).Show();

                    HandleKnownLocation();
                }
                else
                {
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.message_location_permission_not_available_title), Resources.GetString(Resource.String.message_location_permission_deny));
                }
            }
        }

        /// <summary>
        /// Geocodes an address to its first match. No match, an unsupported platform or any other
        /// failure gives null, which Search turns into zero coordinates.
        /// </summary>
        private async Task<Xamarin.Essentials.Location> GetCoordinatesFromLocationAsync(string address)
        {
            try
            {
                IEnumerable<Xamarin.Essentials.Location> locations = await Geocoding.GetLocationsAsync(address);
                return locations?.FirstOrDefault();
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// On failure the picker gets an empty list instead of null.
        /// </summary>
        private void OnGetSpecialtiesError(RequestError error)
        {
            specialtyList = new List<string>();
        }

        /// <summary>
        /// Converts the returned specialty codes into display names for the picker.
        /// </summary>
        void OnGetSpecialtiesSuccess(GetSpecialtiesResponse response)
        {
            specialtyList = LangUtils.GetSpecialtiesFromAppCodes(response.Speciality);
        }

        #region UI Events
        /// <summary>
        /// Resets the text, hides the button and empties the language codes, then searches again
        /// without a language filter.
        /// </summary>
        private void ImageViewClearLanguage_Click(object sender, EventArgs e)
        {
            textViewLanguage.Text = string.Empty;
            imageViewClearLanguage.Visibility = ViewStates.Invisible;
            languages = new string[0];

            OnSearch();
        }

        /// <summary>
        /// Clears the specialty filter; the next Search sends no specialty list.
        /// </summary>
        private void ImageViewClearSpecialization_Click(object sender, EventArgs e)
        {
            textViewSpecialization.Text = string.Empty;
            imageViewClearSpecialization.Visibility = ViewStates.Invisible;
            specialty = string.Empty;

            OnSearch();
        }

        /// <summary>
        /// Clears the date; DateUtils.GetStartAndEndDates receives an empty string on the next
        /// search.
        /// </summary>
        private void ImageViewClearDate_Click(object sender, EventArgs e)
        {
            textViewDate.Text = string.Empty;
            imageViewClearDate.Visibility = ViewStates.Invisible;
            dateString = string.Empty;

            OnSearch();
        }

        /// <summary>
        /// Drops the typed address and falls back to device coordinates when they are known, or to
        /// no location, before searching again.
        /// </summary>
        private void ImageViewClearNearme_Click(object sender, EventArgs e)
        {
            textViewLocation.Text = string.Empty;
            imageViewClearNearme.Visibility = ViewStates.Invisible;
            locationText = string.Empty;
            location = currentLocation != null ? new Location(string.Empty, string.Empty, currentLocation.Latitude, currentLocation.Longitude) : null;

            OnSearch();
        }

        /// <summary>
        /// Opens the language picker; its Languages extra is handled in OnActivityResult.
        /// </summary>
        private void LanguageSearchForm_Click(object sender, EventArgs e)
        {
            StartActivityForResult(typeof(LanguageListActivity), AppCodes.REQUEST_LANGUAGE);
        }

        /// <summary>
        /// Passes the current specialty display names to the picker; the chosen name comes back
        /// under SpecializationName.
        /// </summary>
        private void SpecializationSearchForm_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(SpecializationListActivity));
            intent.PutStringArrayListExtra("Specialties", specialtyList);
            StartActivityForResult(intent, AppCodes.REQUEST_SPECIALIZATION);
        }

        /// <summary>
        /// Opens the calendar; the chosen date comes back as text under SelectedDate.
        /// </summary>
        private void DateSearchForm_Click(object sender, EventArgs e)
        {
            StartActivityForResult(typeof(CalenderActivity), AppCodes.REQUEST_DATE);
        }

        private void LocationSearchForm_Click(object sender, EventArgs e)
        {
            // While the collapsed near-me view is showing, the first tap only expands the search
            // form and returns. A tap while the form is open launches place autocomplete.
            if (!this.searchOpen)
            {
                // Shows the collapse arrow again and swaps the location icon back to the not-fixed
                // one.
                this.arrowImageView.Visibility = ViewStates.Visible;
                imageViewLocation.SetImageResource(Resource.Drawable.ic_gps_not_fixed_black_24px);
                // Keeps the view mode the user was in while restoring gridLayout.
                if (viewMap.Visibility == ViewStates.Visible)
                {
                    this.OpenMap();
                } else
                {
                    this.OpenList();
                }

                // Moves the results container back below gridLayout, after OpenNearMeView had
                // placed it below gridSearch.
                var param = (RelativeLayout.LayoutParams)relativeExp.LayoutParameters;
                param.AddRule(LayoutRules.Below, Resource.Id.gridLayout);
                relativeExp.LayoutParameters = param;
                this.searchOpen = true;

                return;
            }

            // The chosen address comes back as LocationName and is handled in OnActivityResult.
            StartActivityForResult(typeof(AutoCompleteListActivity), AppCodes.REQUEST_AUTOCOMPLETE);
        }

        /// <summary>
        /// Tapping the collapsed search area switches to list mode.
        /// </summary>
        private void GridSearch_Click(object sender, EventArgs e)
        {
            OpenList();
        }

        /// <summary>
        /// Sends the current filters and type as JSON; FilterActivity returns both under the same
        /// keys, and they are handled under REQUEST_FILTER.
        /// </summary>
        private void FilterButton_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(FilterActivity));
            intent.PutExtra("FilterData", JsonConvert.SerializeObject(filterData));
            intent.PutExtra("SlotType", JsonConvert.SerializeObject(type));
            StartActivityForResult(intent, AppCodes.REQUEST_FILTER);
        }

        private void ListButton_Click(object sender, EventArgs e)
        {
            OpenList();
        }

        private void MapButton_Click(object sender, EventArgs args)
        {
            OpenMap();
        }

        private void NearMeOpenButton_Click(object sender, EventArgs args)
        {
            OpenNearMeView();
        }

        private void BackButton_Click(object sender, EventArgs args)
        {
            GoBack();
        }

        /// <summary>
        /// The system back key behaves like the on-screen back button.
        /// </summary>
        public override void OnBackPressed()
        {
            GoBack();
        }

        /// <summary>
        /// Returns to HomeActivity and finishes this activity together with the activities below it
        /// that share its affinity, so back does not lead to earlier screens.
        /// </summary>
        private void GoBack()
        {
            Intent intent = new Intent(Android.App.Application.Context, typeof(HomeActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            FinishAffinity();
        }

        /// <summary>
        /// Toggles the side menu, which is attached to the end edge.
        /// </summary>
        private void ImageMenu_Click(object sender, EventArgs e)
        {
            if (drawerLayout.IsDrawerOpen(GravityCompat.End))
            {
                drawerLayout.CloseDrawer(GravityCompat.End);
            } else
            {
                drawerLayout.OpenDrawer(GravityCompat.End);
            }
        }

        /// <summary>
        /// Map mode highlights the map tab, keeps gridLayout visible, hides the list container and
        /// shows the map. Markers are not redrawn here; they come from the last search.
        /// </summary>
        private void OpenMap()
        {
            textViewMap.SetTextColor(ContextCompat.GetColorStateList(this, Resource.Color.primary));
            textViewList.SetTextColor(ContextCompat.GetColorStateList(this, Resource.Color.detail));
            textViewFilter.SetTextColor(ContextCompat.GetColorStateList(this, Resource.Color.detail));
            imgMap.SetImageResource(Resource.Drawable.ic_map_selected);
            imgList.SetImageResource(Resource.Drawable.ic_list);
            imgFilter.SetImageResource(Resource.Drawable.ic_filter);
            this.gridLayout.Visibility = ViewStates.Visible;
            this.relativeExp.Visibility = ViewStates.Gone;
            this.viewMap.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// List mode highlights the list tab, shows the results list and removes the map from the
        /// layout.
        /// </summary>
        private void OpenList()
        {
            textViewList.SetTextColor(ContextCompat.GetColorStateList(this, Resource.Color.primary));
            textViewMap.SetTextColor(ContextCompat.GetColorStateList(this, Resource.Color.detail));
            textViewFilter.SetTextColor(ContextCompat.GetColorStateList(this, Resource.Color.detail));
            imgList.SetImageResource(Resource.Drawable.ic_list_selected);
            imgMap.SetImageResource(Resource.Drawable.ic_map);
            imgFilter.SetImageResource(Resource.Drawable.ic_filter);
            this.gridLayout.Visibility = ViewStates.Visible;
            this.relativeExp.Visibility = ViewStates.Visible;
            this.viewMap.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Collapses the search form to the near-me row: gridLayout and the arrow are hidden and
        /// the location icon changes, while the current map or list mode is kept.
        /// </summary>
        void OpenNearMeView()
        {
            imageViewLocation.SetImageResource(Resource.Drawable.ic_my_location_black_24px);
            this.gridLayout.Visibility = ViewStates.Invisible;
            this.arrowImageView.Visibility = ViewStates.Invisible;

            // A visible map stays visible with the list hidden; in any other state the list is
            // shown and the map removed.
            if (viewMap.Visibility == ViewStates.Visible)
            {
                viewMap.Visibility = ViewStates.Visible;
                this.relativeExp.Visibility = ViewStates.Gone;
            }
            else
            {
                viewMap.Visibility = ViewStates.Gone;
                this.relativeExp.Visibility = ViewStates.Visible;
            }

            // The layout rule changes only on the switch from open to closed, so repeated calls do
            // not add it again.
            if (searchOpen)
            {
                var param = (RelativeLayout.LayoutParams)relativeExp.LayoutParameters;
                param.AddRule(LayoutRules.Below, Resource.Id.gridSearch);
                relativeExp.LayoutParameters = param;
            }
            this.searchOpen = false;
        }
        #endregion

        #region API Calls
        /// <summary>
        /// Builds a slot search from the shared criteria and sends it; results arrive in
        /// OnSearchSuccess or OnSearchError. The request and an analytics event both go out before
        /// any results come back.
        /// </summary>
        private async Task Search()
        {
            if (searching)
            {
                return;
            }

            // Set before the first await, so a second trigger during geocoding returns at the
            // guard above.
            searching = true;
            loading.Show(this.SupportFragmentManager, "LoadingDialog");

            // Reuses the location set by HandleKnownLocation when there is one, so the device
            // coordinates stay in place while no address is typed; a typed address that does not
            // geocode leaves no coordinates; clearing the address puts the device coordinates back.
            location = location ?? new Location();
            // Name is overwritten on every search, so a cleared address leaves an empty name and
            // skips geocoding.
            location.Name = locationText;

            // We want to search for an address
            if (!string.IsNullOrEmpty(location.Name))
            {
                // For example, an address with no match gives null coordinates, so the search goes
                // out at latitude 0, longitude 0.
                var coordinates = await GetCoordinatesFromLocationAsync(location.Name);
                location.Latitude = coordinates?.Latitude ?? 0;
                location.Longitude = coordinates?.Longitude ?? 0;
            }

            // Parse date
            DateUtils.GetStartAndEndDates(dateString, out DateTime dateStart, out DateTime dateEnd);

            // Parse specialization
            string[] listSpecialty = string.IsNullOrEmpty(specialty) ? null : new string[] { specialty };

            // A single empty code is treated as no languages, so null is sent instead of an array
            // holding an empty string.
            if (this.languages != null && this.languages.Length == 1 && string.IsNullOrEmpty(this.languages[0]))
            {
                this.languages = null;
            }

            // Receive Filter data
            var availability = filterData != null ? new Utilities.Models.FilterData(filterData[0].Title, filterData[0].Format, filterData[0].CurrentLowerValue, filterData[0].CurrentUpperValue) : null;
            // Cost, proximity and rating at indices 1, 2 and 3 are converted like availability:
            // title, unit suffix and the selected lower and upper values. A null filterData sends
            // no filters.
            var cost = filterData != null ? new Utilities.Models.FilterData(filterData[1].Title, filterData[1].Format, filterData[1].CurrentLowerValue, filterData[1].CurrentUpperValue) : null;
            var proximity = filterData != null ? new Utilities.Models.FilterData(filterData[2].Title, filterData[2].Format, filterData[2].CurrentLowerValue, filterData[2].CurrentUpperValue) : null;
            var rating = filterData != null ? new Utilities.Models.FilterData(filterData[3].Title, filterData[3].Format, filterData[3].CurrentLowerValue, filterData[3].CurrentUpperValue) : null;

            // When IsValid rejects the location, the proximity range is dropped from the request.
            if (!location.IsValid())
            {
                proximity = null;
            }

            // The request carries location, date range, specialty, languages, type and the four
            // filter ranges.
            searchRequest = new SearchRequest(location, dateStart, dateEnd, listSpecialty, this.languages, this.type, availability, cost, proximity, rating);

            var requestHandler = new RequestHandler<DAL.Models.Search.SearchResponse>(OnSearchSuccess, OnSearchError);

            // Asynchronous: the handler calls OnSearchSuccess or OnSearchError, which clear the
            // searching flag.
            SearchManager.Search(searchRequest, requestHandler);

            // Logs the same criteria to Firebase Analytics as JSON strings under
            // search_find_a_doctor.
            var bundle = new Bundle();
            bundle.PutString("search_location", JsonConvert.SerializeObject(location));
            bundle.PutString("search_date_start", JsonConvert.SerializeObject(dateStart));
            bundle.PutString("search_date_end", JsonConvert.SerializeObject(dateEnd));
            bundle.PutString("search_specialization", JsonConvert.SerializeObject(listSpecialty));
            bundle.PutString("search_languages", JsonConvert.SerializeObject(languages));
            bundle.PutString("search_availability", JsonConvert.SerializeObject(availability));
            bundle.PutString("search_cost", JsonConvert.SerializeObject(cost));
            bundle.PutString("search_proximity", JsonConvert.SerializeObject(proximity));
            bundle.PutString("search_rating", JsonConvert.SerializeObject(rating));
            bundle.PutString("search_type", JsonConvert.SerializeObject(type));

            var firebaseAnalytics = Firebase.Analytics.FirebaseAnalytics.GetInstance(this);
            firebaseAnalytics.LogEvent("search_find_a_doctor", bundle);
        }

        /// <summary>
        /// Error path shared by both searches: shows an empty list, clears the markers, dismisses
        /// the loading dialog and clears the searching flag.
        /// </summary>
        private void OnSearchError(RequestError error)
        {
            var listdate = new List<DateTime>();
            doctorList = new List<DoctorData>();
            listAdapter = new ProfileListviewAdapter(this, listdate, doctorList);

            this.searchRecyclerView.SetAdapter(listAdapter);
            PlaceAvailableDoctorsOnMap(doctorList);

            loading?.Dismiss();
            searching = false;
        }

        /// <summary>
        /// Turns each result into DoctorData for the list and map and gathers the distinct days,
        /// then rebuilds the adapter and markers before clearing the searching flag.
        /// </summary>
        private void OnSearchSuccess(DAL.Models.Search.SearchResponse response)
        {
            var result = response.SearchResult;
            var listdate = new List<DateTime>();
            doctorList = new List<DoctorData>();
            // An empty result still resets the list and markers, so results from an earlier search
            // are not left on screen.
            if (!result.Any())
            {
                loading?.Dismiss();
                listAdapter = new ProfileListviewAdapter(this, listdate, doctorList);
                this.searchRecyclerView.SetAdapter(listAdapter);

                PlaceAvailableDoctorsOnMap(doctorList);
                this.searching = false;
                return;
            }

            foreach (var item in result)
            {
                // Fields come from the result and its slot: start time, cost, location and slot
                // type.
                var doctor = new DoctorData(item.DoctorID, item.Name, item.Image, item.Specialty, item.Languages, item.Comments, item.Slot.DateStart, item.Rating, item.Slot.Cost, item.Slot.Location, item.Slot.Type);
                if (currentLocation != null)
                {
                    var itemLocation = new Xamarin.Essentials.Location(doctor.Location.Latitude, doctor.Location.Longitude);
                    // CalculateDistance returns kilometres, stored here in metres: 2.5 km becomes
                    // 2500. Without a device location, Distance keeps the value the constructor
                    // gave it.
                    doctor.Distance = Xamarin.Essentials.Location.CalculateDistance(currentLocation, itemLocation, DistanceUnits.Kilometers) * 1000;
                }
                doctorList.Add(doctor);
                // Only the calendar day is kept, so slots at 09:00 and 15:30 on the same day add
                // one date; dates stay in order of first appearance.
                var date = new DateTime(doctor.AvailabilityDate.Year, doctor.AvailabilityDate.Month, doctor.AvailabilityDate.Day);
                if (!listdate.Contains(date))
                {
                    listdate.Add(date);
                }
            }

            listAdapter = new ProfileListviewAdapter(this, listdate, doctorList);
            listAdapter.NotifyDataSetChanged();
            this.searchRecyclerView.SetAdapter(listAdapter);
            // A vertical linear layout manager is set on each successful search.
            this.searchRecyclerView.SetLayoutManager(new LinearLayoutManager(this) { Orientation = LinearLayoutManager.Vertical });

            // Markers are drawn in doctorList order, so their tags match list indices.
            PlaceAvailableDoctorsOnMap(doctorList);
            loading?.Dismiss();
            searching = false;
        }

        /// <summary>
        /// Home-visit search sends only the languages in the request; location and type are logged
        /// to analytics but not sent. Results go to OnSearchServiceSuccess and failures to the
        /// shared OnSearchError.
        /// </summary>
        private void SearchForServices()
        {
            if (searching)
            {
                return;
            }

            searching = true;
            loading.Show(this.SupportFragmentManager, "LoadingDialog");

            var request = new GetAllServicesRequest(this.languages);
            var requestHandler = new RequestHandler<DAL.Models.Search.ServiceSearchResponse>(OnSearchServiceSuccess, OnSearchError);
            ServiceManager.Search(request, requestHandler);

            var bundle = new Bundle();
            bundle.PutString("search_location", JsonConvert.SerializeObject(location));
            bundle.PutString("search_languages", JsonConvert.SerializeObject(languages));
            bundle.PutString("search_type", JsonConvert.SerializeObject(type));

            var firebaseAnalytics = FirebaseAnalytics.GetInstance(this);
            firebaseAnalytics.LogEvent("search_doctor_at_home", bundle);
        }

        /// <summary>
        /// Builds one DoctorData per service with no slot location and zero cost, then fills wait
        /// times and cost from the device position when it is known.
        /// </summary>
        private void OnSearchServiceSuccess(DAL.Models.Search.ServiceSearchResponse response)
        {
            var result = response.SearchResult;
            doctorList = new List<DoctorData>();

            if (!result.Any())
            {
                loading?.Dismiss();
                // With no services, the adapter receives two copies of the current time as its
                // date list.
                listAdapter = new ProfileListviewAdapter(this, new List<DateTime> { DateTime.Now, DateTime.Now }, doctorList);
                this.searchRecyclerView.SetAdapter(listAdapter);

                PlaceAvailableDoctorsOnMap(doctorList);
                this.searching = false;
                return;
            }

            var listdate = new List<DateTime>();
            foreach (var item in result)
            {
                var service = new DoctorData(item.ID, item.Name, item.Image, item.Specialty, item.Languages, item.Comments, item.Rating, 0, null, this.type);
                if (currentLocation != null)
                {
                    // Every service gets wait data derived from the same device coordinates, not
                    // from the service itself.
                    var wait = ServiceUtils.GetDataFromLocation(new Location(string.Empty, string.Empty, currentLocation.Latitude, currentLocation.Longitude));
                    service.MinWaitTime = wait.MinWaitTime;
                    service.MaxWaitTime = wait.MaxWaitTime;
                    service.Cost = wait.Cost;
                }

                doctorList.Add(service);
                // Distinct days again, taken from AvailabilityDate as the DoctorData constructor
                // sets it.
                var date = new DateTime(service.AvailabilityDate.Year, service.AvailabilityDate.Month, service.AvailabilityDate.Day);
                if (!listdate.Contains(date))
                {
                    listdate.Add(date);
                }
            }

            listAdapter = new ProfileListviewAdapter(this, listdate, doctorList);
            listAdapter.NotifyDataSetChanged();
            this.searchRecyclerView.SetAdapter(listAdapter);
            this.searchRecyclerView.SetLayoutManager(new LinearLayoutManager(this) { Orientation = LinearLayoutManager.Vertical });

            // In home-visit mode this only recentres the map on the device; no markers are placed.
            PlaceAvailableDoctorsOnMap(doctorList);
            loading?.Dismiss();
            searching = false;
        }
        #endregion

        /// <summary>
        /// Applies the value returned by each picker to the shared criteria and runs a new search.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Results are handled only on Ok. Each request code matches one StartActivityForResult
            // call.
            if (resultCode == Android.App.Result.Ok)
            {
                if (requestCode == AppCodes.REQUEST_AUTOCOMPLETE)
                {
                    // When the extra is missing, nothing changes and no search runs.
                    if (data.HasExtra("LocationName"))
                    {
                        // The address text is stored, not coordinates; Search geocodes it on every
                        // run.
                        this.locationText = data.GetStringExtra("LocationName");
                        textViewLocation.Text = locationText;
                        imageViewClearNearme.Visibility = ViewStates.Visible;
                        OnSearch();
                    }
                }
                else if (requestCode == AppCodes.REQUEST_DATE)
                {
                    if (data.HasExtra("SelectedDate"))
                    {
                        dateString = data.GetStringExtra("SelectedDate");
                        textViewDate.Text = dateString;
                        // When an empty date comes back, the clear button is left as it was.
                        if (!string.IsNullOrEmpty(this.dateString))
                        {
                            imageViewClearDate.Visibility = ViewStates.Visible;
                        }
                        OnSearch();
                    }
                }
                else if (requestCode == AppCodes.REQUEST_SPECIALIZATION)
                {
                    if (data.HasExtra("SpecializationName"))
                    {
                        var specializationName = data.GetStringExtra("SpecializationName");
                        textViewSpecialization.Text = specializationName;
                        imageViewClearSpecialization.Visibility = ViewStates.Visible;
                        // The text view keeps the display name, while the request uses the app
                        // code from LangUtils.
                        specialty = LangUtils.GetSpecialtyAppCode(specializationName);
                        OnSearch();
                    }
                }
                else if (requestCode == AppCodes.REQUEST_LANGUAGE)
                {
                    if (data.HasExtra("Languages"))
                    {
                        // This local holds display names and shadows the field; the field receives
                        // the matching app codes one by one, so two picked names give a
                        // two-element code array.
                        var languages = data.GetStringArrayExtra("Languages");

                        imageViewClearLanguage.Visibility = ViewStates.Visible;
                        this.languages = new string[languages.Length];
                        for (int i = 0; i < languages.Length; i++)
                        {
                            this.languages[i] = LangUtils.GetLanguageAppCode(languages[i]);
                        }

                        // The text shows the picked names, not the codes.
                        SpannableString str = StringUtils.FormatLanguages(this, languages, " ");
                        textViewLanguage.SetText(str, TextView.BufferType.Spannable);
                        OnSearch();
                    }
                }else if(requestCode == AppCodes.REQUEST_FILTER)
                {
                    if (data.HasExtra("FilterData") && data.HasExtra("SlotType"))
                    {
                        string filterData = data.GetStringExtra("FilterData");
                        string slotType = data.GetStringExtra("SlotType");
                        // The returned JSON replaces the whole filter list.
                        this.filterData = JsonConvert.DeserializeObject<List<FilterData>>(filterData);
                        // Home-visit mode keeps its type; other modes take the type chosen in the
                        // filter screen.
                        type = type != SlotType.DOCTOR_AT_HOME ? JsonConvert.DeserializeObject<SlotType>(slotType) : type;
                        OnSearch();
                    }
                }
            }
        }

        #region NavigationMenu
        /// <summary>
        /// Shifting is switched off again on each selection, then the chosen section opens.
        /// </summary>
        private void NavigationView_NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            RemoveShiftMode(_navigationView);
            LoadFragment(e.Item.ItemId);
        }

        /// <summary>
        /// Opens the section for a bottom navigation item, or the sign-in screen when no user is
        /// active. The dashboard, agenda and settings ids do nothing.
        /// </summary>
        private void LoadFragment(int id)
        {
            bool loggedIn = HandleSignedInUser();
            if (!loggedIn)
            {
                return;
            }
            switch (id)
            {
                case Resource.Id.navigation_favourite:
                    StartActivity(typeof(FavouriteActivity));
                    break;
                case Resource.Id.navigation_history:
                    StartActivity(typeof(HistoryActivity));
                    break;
                case Resource.Id.navigation_notification:
                    StartActivity(typeof(NotificationActivity));
                    break;
                case Resource.Id.navigation_profile:
                    StartActivity(typeof(ProfileActivity));
                    break;
                case Resource.Id.navigation_dashboard:
                    break;
                case Resource.Id.navigation_agenda:
                    break;
                case Resource.Id.tvSettingsPrivacy:
                    break;
            }
        }

        /// <summary>
        /// Returns true when a user is signed in. Otherwise it opens SignInHomeActivity with the
        /// current type under DashboardType, the extra OnCreate reads, and returns false.
        /// </summary>
        private bool HandleSignedInUser()
        {
            if (!UserManager.Instance.HasActiveUser)
            {
                Intent intent = new Intent(Android.App.Application.Context, typeof(SignInHomeActivity));
                intent.PutExtra("DashboardType", JsonConvert.SerializeObject(type));
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Turns off item shifting through Java reflection on the private mShiftingMode field of
        /// the menu view, which is the navigation view's first child. If the field is missing or
        /// cannot be set, an error is logged and the items keep their default behaviour.
        /// </summary>
        private void RemoveShiftMode(BottomNavigationView view)
        {
            var menuView = (BottomNavigationMenuView)view.GetChildAt(0);
            try
            {
                var shiftMode = menuView.Class.GetDeclaredField("mShiftingMode");

                // Access is opened only for the write and closed again afterwards.
                shiftMode.Accessible = true;
                shiftMode.SetBoolean(menuView, false);
                shiftMode.Accessible = false;

                // Each item is set to non-shifting and re-checked with its current state.
                for (int i = 0; i < menuView.ChildCount; i++)
                {
                    var item = (BottomNavigationItemView)menuView.GetChildAt(i);
                    item.SetShifting(false);
                    // set once again checked value, so view will be updated
                    item.SetChecked(item.ItemData.IsChecked);
                }
            }
            catch (Java.Lang.NoSuchFieldException e)
            {
                Android.Util.Log.Error("BNVHelper", "Unable to get shift mode field", e);
            }
            catch (Java.Lang.IllegalAccessException e)
            {
                Android.Util.Log.Error("BNVHelper", "Unable to change value of shift mode", e);
            }
        }
        #endregion

        #region Map and Near me
        /// <summary>
        /// Asks for the map only when the map fragment exists in the layout; this activity is the
        /// callback that receives it.
        /// </summary>
        void SetupMapIfNeeded()
        {
            if (this.SupportFragmentManager.FindFragmentById(Resource.Id.map) != null)
            {
                ((TouchableMapFragment)this.SupportFragmentManager.FindFragmentById(Resource.Id.map)).GetMapAsync(this);
            }
        }

        /// <summary>
        /// Stores the map. With location permission, it shows the device dot without the built-in
        /// button and registers the marker and load callbacks. Without permission, the permission
        /// flow runs again; that also starts a search, which returns at once if another is already
        /// running.
        /// </summary>
        public void OnMapReady(GoogleMap map)
        {
            this.map = map;
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted)
            {
                this.map.MyLocationEnabled = true;
                this.map.UiSettings.MyLocationButtonEnabled = false;
                this.map.SetOnMarkerClickListener(this);
                this.map.SetOnMapLoadedCallback(this);
            }
            else
            {
                GetLocationPermission();
            }
        }

        /// <summary>
        /// After the map loads, fits the camera to the last marker bounds over the container size
        /// with 128 pixels of padding; the camera does not move when no bounds were built.
        /// </summary>
        public void OnMapLoaded()
        {
            if (bounds != null)
            {
                this.map?.AnimateCamera(CameraUpdateFactory.NewLatLngBounds(bounds, mapContainer.Width, mapContainer.Height, 128));
            }
        }

        /// <summary>
        /// Uses the platform's last known position, not a fresh fix. A position sets the search
        /// location to device coordinates, centres the map and searches; no position leaves
        /// everything unchanged and starts no search. Location errors show a dialog whose text is
        /// the exception message.
        /// </summary>
        private async Task HandleKnownLocation()
        {
            try
            {
                currentLocation = await Geolocation.GetLastKnownLocationAsync();
                if (currentLocation != null)
                {
                    location = new Location(string.Empty, string.Empty, currentLocation.Latitude, currentLocation.Longitude);
                    this.map?.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(currentLocation.Latitude, currentLocation.Longitude), LocationUtils.MAP_ZOOM));
                    OnSearch();
                }
            }
            catch (Xamarin.Essentials.FeatureNotSupportedException fnsEx)
            {
                ErrorDialog.Show(this, Resources.GetString(Resource.String.message_location_permission_not_supported_title), fnsEx.Message);
            }
            catch (Xamarin.Essentials.FeatureNotEnabledException fneEx)
            {
                ErrorDialog.Show(this, Resources.GetString(Resource.String.message_location_permission_not_supported_title), fneEx.Message);
            }
            catch (Xamarin.Essentials.PermissionException pEx)
            {
                ErrorDialog.Show(this, Resources.GetString(Resource.String.message_location_permission_not_supported_title), pEx.Message);
            }
            catch (Exception ex)
            {
                //Unable to get location
                ErrorDialog.Show(this, Resources.GetString(Resource.String.message_location_permission_not_supported_title), ex.Message);
            }
        }

        /// <summary>
        /// Redraws the map markers for slot results, or recentres on the device in home-visit mode.
        /// </summary>
        public void PlaceAvailableDoctorsOnMap(List<DoctorData> doctors)
        {
            if (type != SlotType.DOCTOR_AT_HOME)
            {
                if (this.map != null)
                {
                    // Clearing first removes the previous search's markers, so no remaining tag
                    // points past the new list.
                    this.map.Clear();
                    var builder = new LatLngBounds.Builder();
                    for (int i = 0; i < doctors.Count; ++i)
                    {
                        // Images are fetched from the doctor storage endpoint by relative path; an
                        // empty URL is passed when a doctor has none.
                        var imageUrl = !string.IsNullOrEmpty(doctors[i].ImageURL) ? AppUtils.AzureStorageEndPoint_Doctor + doctors[i].ImageURL : string.Empty;
                        // A marker layout is inflated for each doctor and rendered into a bitmap
                        // that carries the image.
                        var markerProfile = ((LayoutInflater)GetSystemService(LayoutInflaterService)).Inflate(Resource.Layout.view_profile_marker, null);
                        var bitmap = ImageUtils.GetMarkerBitmapFromView(markerProfile, imageUrl);
                        var marker = this.map.AddMarker(new MarkerOptions().SetPosition(new LatLng(doctors[i].Location.Latitude, doctors[i].Location.Longitude)).SetTitle(doctors[i].Name));
                        marker.SetIcon(BitmapDescriptorFactory.FromBitmap(bitmap));
                        // The tag holds the index into doctorList that OnMarkerClick reads back.
                        marker.Tag = i;
                        builder.Include(new LatLng(doctors[i].Location.Latitude, doctors[i].Location.Longitude));
                    }

                    // Bounds are stored only when the device position is known and there is at
                    // least one marker, since building bounds needs a point; the camera moves to
                    // them later in OnMapLoaded.
                    if (this.currentLocation != null && doctors.Count > 0)
                    {
                        this.bounds = builder.Build();
                        if (this.bounds == null)
                        {
                            this.map?.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(currentLocation.Latitude, currentLocation.Longitude), LocationUtils.MAP_ZOOM));
                        }
                    }
                }
            } else if(this.map != null && this.currentLocation != null)
            {
                this.map?.AnimateCamera(CameraUpdateFactory.NewLatLngZoom(new LatLng(currentLocation.Latitude, currentLocation.Longitude), LocationUtils.MAP_ZOOM));
            }
        }

        /// <summary>
        /// Handles drawer entries by view id; only the profile entry requires a signed-in user.
        /// </summary>
        public void OnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.tvOnCall:
                    StartActivity(typeof(SOSActivity));
                    break;
                case Resource.Id.tvProfile:
                    bool loggedIn = HandleSignedInUser();
                    if (!loggedIn)
                    {
                        return;
                    }
                    StartActivity(typeof(ProfileActivity));
                    break;
                case Resource.Id.tvDisclaimer:
                    StartActivity(typeof(DisclaimerActivity));
                    break;
                case Resource.Id.tvContactUs:
                    StartActivity(typeof(ContactActivity));
                    break;
                case Resource.Id.tvAbout:
                    StartActivity(typeof(AboutActivity));
                    break;
                case Resource.Id.tvSettingsPrivacy:
                    StartActivity(typeof(PrivacyActivity));
                    break;
            }
        }

        /// <summary>
        /// Looks up the tapped doctor by the marker's tag index. Slot doctors open their profile
        /// and home-visit entries open booking; returning false keeps the map's default marker
        /// behaviour of centring and showing the title.
        /// </summary>
        public bool OnMarkerClick(Marker marker)
        {
            int index = (int) marker.Tag;
            var doctor = doctorList[index];
            if (doctor.Type != SlotType.DOCTOR_AT_HOME)
            {
                SeeProfile(doctor);
            }
            else
            {
                Book(doctor);
            }

            return false;
        }

        /// <summary>
        /// Opens the doctor profile with the start of the current date filter.
        /// </summary>
        private void SeeProfile(DoctorData data)
        {
            DateUtils.GetStartAndEndDates(this.dateString, out DateTime dateStart, out DateTime dateEnd);

            Intent intent = new Intent(this, typeof(DoctorProfileActivity));
            intent.PutExtra("Doctor", JsonConvert.SerializeObject(data));
            intent.PutExtra("Date", JsonConvert.SerializeObject(dateStart));

            this.StartActivity(intent);
        }

        /// <summary>
        /// Opens service booking with the same data under both Doctor and Appointment.
        /// </summary>
        private void Book(DoctorData data)
        {
            Intent intent = new Intent(this, typeof(ServiceAppointmentActivity));
            intent.PutExtra("Doctor", JsonConvert.SerializeObject(data));
            intent.PutExtra("Appointment", JsonConvert.SerializeObject(data));

            this.StartActivity(intent);
        }

        #endregion
    }
}
