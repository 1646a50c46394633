/*
 * Lists the available slots for one doctor, with the doctor and start date read from the same JSON
 * extras that DoctorProfileActivity sends. Loading starts in OnStart instead of OnCreate, so it
 * runs again each time the screen becomes visible, for example on return from the calendar. The
 * permission and location steps follow the profile screen's flow, but here they lead only to
 * GetAvailableSlots, which shows the loading dialog and sends the request. The slot callbacks
 * build sorted AppointmentData, with distances when currentLocation is set, and close the dialog.
 */
namespace HealthBooking.Droid.Sections.Profile
{
    using System;
    using System.Collections.Generic;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.OS;
    using Android.Runtime;
    using Android.Support.Design.Widget;
    using Android.Support.V7.App;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Widget;
    using Xamarin.Essentials;
    using HealthBooking.BL.EntityManagers;
    using HealthBooking.BL.Models.Appointements;
    using HealthBooking.BL.Models.Booking;
    using HealthBooking.DAL;
    using HealthBooking.DAL.Base;
    using HealthBooking.Droid.Support.Adapters;
    using HealthBooking.Droid.Support.UI;
    using HealthBooking.Droid.Support.Utils;
    using HealthBooking.Utilities.Models;
    using Newtonsoft.Json;
    using AndroidApp = Android.Support.V7.App.AppCompatActivity;
    using HealthBooking.Droid.Sections.Calender;

    [Activity(
            Label = "DoctorProfileDetailActivity",
            Theme = "@style/HealthBooking.Base",
            ScreenOrientation = ScreenOrientation.Portrait,
            WindowSoftInputMode = SoftInput.AdjustResize)]
    public class DoctorProfileDetailActivity : AndroidApp
    {
        /// <summary>
        /// Created in OnCreate, which always runs before OnStart starts any load.
        /// </summary>
        private LoadingDialog loading;

        private RecyclerView recyclerViewSlots { get; set; }
        DoctorProfileDetailAdapter slotsAdapter;
        DoctorData profile;

        /// <summary>
        /// Start date for the slot request; set to UtcNow when the "Date" extra is missing.
        /// </summary>
        DateTime date;

        /// <summary>
        /// Null until HandleKnownLocation gets a location; while it is null, slots carry no
        /// distance.
        /// </summary>
        Xamarin.Essentials.Location currentLocation;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_doctor_profile_detail);

            var txtTop = FindViewById<TextView>(Resource.Id.id_txt_top);
            var relTop = FindViewById<RelativeLayout>(Resource.Id.id_rel_top);

            recyclerViewSlots = FindViewById<RecyclerView>(Resource.Id.recy_data);

            var btnBack = FindViewById<ImageView>(Resource.Id.id_btn_back);

            btnBack.Click += BackButton_Click;
            // A tap on the top bar opens the calendar screen.
            relTop.Click += RelTop_Click;

            txtTop.Text = GetString(Resource.String.doctor);

            loading = new LoadingDialog();

            // Parsed in OnCreate so that profile is set before OnStart calls GetAvailableSlots.
            profile = JsonConvert.DeserializeObject<DoctorData>(this.Intent.GetStringExtra("Doctor"));

            if (this.Intent.HasExtra("Date"))
            {
                date = JsonConvert.DeserializeObject<DateTime>(this.Intent.GetStringExtra("Date"));
            }
            else
            {
                date = DateTime.UtcNow;
            }
        }

        private void RelTop_Click(object sender, EventArgs e)
        {
            // Started without a request code, so no result comes back; returning here runs OnStart
            // and reloads the slots.
            StartActivity(typeof(CalenderActivity));
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            OnBackPressed();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Runs on every start, so the permission check and the slot load repeat each time the
            // screen comes back into view.
            GetLocationPermission();
        }

        private void GetLocationPermission()
        {
            if (this.CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                HandleKnownLocation();
                return;
            }

            // Without permission the slots load now without distances; a later grant loads them
            // again with the location.
            GetAvailableSlots();

            if (this.ShouldShowRequestPermissionRationale(Android.Manifest.Permission.AccessFineLocation))
            {
                Snackbar.Make(recyclerViewSlots, Resources.GetString(Resource.String.explanation_location_permission), Snackbar.LengthIndefinite)
                    .SetAction("OK", v => RequestPermissions(LocationUtils.PermissionsLocation,
                        AppCodes.REQUEST_LOCATION)).Show();
            }
            else
            {
                RequestPermissions(LocationUtils.PermissionsLocation,
                        AppCodes.REQUEST_LOCATION);
            }
        }

        /// <summary>
        /// The request code matches the code used in GetLocationPermission. Only the first grant
        /// result is checked; an interrupted request (no results) counts as denied.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (requestCode == AppCodes.REQUEST_LOCATION)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    Snackbar.Make(recyclerViewSlots, Resources.GetString(Resource.String.location_perm_granted), Snackbar.LengthShort).Show();
                    HandleKnownLocation();
                }
                else
                {
                    ErrorDialog.Show(this, Resources.GetString(Resource.String.app_name), Resources.GetString(Resource.String.explanation_location_permission));
                }
            }
        }

        /// <summary>
        /// Fire-and-forget lookup: on a null location or an exception, the slots load without
        /// distances and no error is shown.
        /// </summary>
        private async System.Threading.Tasks.Task HandleKnownLocation()
        {
            try
            {
                currentLocation = await Geolocation.GetLastKnownLocationAsync();
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                System.Diagnostics.Debug.WriteLine(fnsEx.StackTrace);
            }
            catch (FeatureNotEnabledException fneEx)
            {
                System.Diagnostics.Debug.WriteLine(fneEx.StackTrace);
            }
            catch (PermissionException pEx)
            {
                System.Diagnostics.Debug.WriteLine(pEx.StackTrace);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.StackTrace);
            }

            GetAvailableSlots();
        }

        private void GetAvailableSlots()
        {
            // Show is skipped while the dialog is already added to the fragment manager.
            if (!loading.IsAdded)
            {
                loading.Show(SupportFragmentManager, "LoadingDialog");
            }

            // The third argument is 0 here, while the profile screen sends 5 in the same request.
            var request = new GetSlotsRequest(profile.ID, this.date, 0);

            var responseHandler = new RequestHandler<DAL.Models.Booking.GetSlotsResponse>(OnGetSlotSuccess,
                OnGetSlotError);
            BookingManager.GetAppointments(request, responseHandler);
        }


        private void OnGetSlotError(RequestError error)
        {
            ErrorDialog.Show(this, error.ErrorCode.ToString(), error.Message);
            loading?.Dismiss();
        }

        private void OnGetSlotSuccess(DAL.Models.Booking.GetSlotsResponse response)
        {
            List<AvailabilitySlot> slots = response.Slots;

            var data = new List<AppointmentData>();

            foreach (var slot in slots)
            {
                data.Add(new AppointmentData(slot.Id, slot.Location, slot.DateStart, slot.Cost.ToString(), "€", slot.Type));
            }

            // Earliest start time first.
            data.Sort((x, y) => x.Date.CompareTo(y.Date));

            foreach (var item in data)
            {
                if (currentLocation != null)
                {
                    Xamarin.Essentials.Location targetLocation = new Xamarin.Essentials.Location(item.Location.Latitude, item.Location.Longitude);
                    // Kilometres times 1000 gives metres; for example, 0.8 km becomes 800.
                    item.Distance = Xamarin.Essentials.Location.CalculateDistance(currentLocation, targetLocation, DistanceUnits.Kilometers) * 1000;
                }
            }

            // Bounds run from midnight today to the same day one year later.
            DateTime[] Bounds = new DateTime[2]
            {
                DateTime.Today, DateTime.Today.AddYears(1)
            };

            // Each load builds a new adapter that replaces the previous list.
            slotsAdapter = new DoctorProfileDetailAdapter(this, profile, data, Bounds);
            slotsAdapter.NotifyDataSetChanged();
            recyclerViewSlots.SetAdapter(slotsAdapter);
            recyclerViewSlots.SetLayoutManager(new LinearLayoutManager(this)
            {
                Orientation = LinearLayoutManager.Vertical,
            });

            // Closes the dialog that GetAvailableSlots opened.
            loading?.Dismiss();
        }
    }
}
