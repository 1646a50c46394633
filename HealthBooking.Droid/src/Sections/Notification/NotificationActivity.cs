/*
 * Lists the active user's notifications. OnCreate binds the views and calls GetNotifications,
 * which shows a loading dialog and asks UserManager for the data. The success handler turns each
 * notification into a NotificationData made of a DoctorData, an AppointmentData and the
 * notification's timestamp, while the error handler shows an empty list. Either handler replaces
 * the adapter, sets the no-results text and dismisses the dialog. A screen that returns Ok with
 * the appointment-cancel request code triggers the same load again.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using HealthBooking.Droid.Support.UI;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Users;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Droid.Support.Adapters;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;

namespace HealthBooking.Droid.Sections.Notification
{
    [Activity(Label = "NotificationActivity", Theme = "@style/HealthBooking.Base", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class NotificationActivity : AppCompatActivity
    {
        /// <summary>
        /// Created once in OnCreate and shown again on every reload; each response handler
        /// dismisses it.
        /// </summary>
        private LoadingDialog loading;
        private TextView noResultsText;
        private RecyclerView notificationRecyclerView;
        private NotificationsAdapter listAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_notification);

            notificationRecyclerView = FindViewById<RecyclerView>(Resource.Id.notificationsRecyclerView);
            TextView title = FindViewById<TextView>(Resource.Id.titleText);
            noResultsText = FindViewById<TextView>(Resource.Id.noResultsTxt);
            ImageButton back = FindViewById<ImageButton>(Resource.Id.backButton);

            title.Text = GetString(Resource.String.notifications);

            back.Click += BackButton_Click;

            loading = new LoadingDialog();

            GetNotifications();
        }

        private void GetNotifications()
        {
            // The dialog stays up until one of the two handlers below runs.
            loading.Show(SupportFragmentManager, "LoadingDialog");

            var user = UserManager.Instance.ActiveUser;
            GetNotificationsRequest request = new GetNotificationsRequest(user.Id);
            RequestHandler<GetNotificationsResponse> handler = new RequestHandler<GetNotificationsResponse>(OnGetNotificationsSuccess, OnGetNotificationsError);
            UserManager.GetNotifications(request, handler);
        }

        private void OnGetNotificationsSuccess(GetNotificationsResponse response)
        {
            var notifications = response.Notifications;

            var data = new System.Collections.Generic.List<NotificationData>();

            foreach(var notification in notifications)
            {
                // Each notification carries both doctor and appointment fields; the same location,
                // cost and type feed both objects, and the appointment cost becomes text with "€"
                // as its currency.
                data.Add(new NotificationData(new DoctorData(notification.DoctorId, notification.Name, notification.DoctorImageURL, notification.Specialty, notification.Languages, 0, DateTime.Now, notification.Rating, 
                    notification.AppointmentCost, notification.AppointmentLocation, notification.AppointmentType), 
                    new AppointmentData(notification.AppointmentId, notification.AppointmentLocation, notification.AppointmentDate, notification.AppointmentCost.ToString(), "€", notification.AppointmentType),
                    notification.Timestamp));
            }

            // A new adapter replaces any earlier one on every load, so a reload shows only the
            // latest response.
            listAdapter = new NotificationsAdapter(this, string.Empty, data);
            listAdapter.NotifyDataSetChanged();
            notificationRecyclerView.SetAdapter(listAdapter);
            notificationRecyclerView.SetLayoutManager(new LinearLayoutManager(this) { Orientation = LinearLayoutManager.Vertical });

            // The no-results text is hidden only when at least one notification came back.
            if (data.Count > 0)
                noResultsText.Visibility = ViewStates.Gone;
            else
                noResultsText.Visibility = ViewStates.Visible;

            loading?.Dismiss();
        }

        private void OnGetNotificationsError(RequestError error)
        {
            // On failure the list is cleared with an empty adapter and the no-results text is
            // shown, the same view as an empty response.
            var data = new System.Collections.Generic.List<NotificationData>();

            listAdapter = new NotificationsAdapter(this, string.Empty, data);
            listAdapter.NotifyDataSetChanged();
            notificationRecyclerView.SetAdapter(listAdapter);
            notificationRecyclerView.SetLayoutManager(new LinearLayoutManager(this) { Orientation = LinearLayoutManager.Vertical });
            noResultsText.Visibility = ViewStates.Visible;
            loading?.Dismiss();
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            this.OnBackPressed();
        }
	
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // A screen opened with this request code that returns Ok makes the list reload so it
            // shows changed appointments.
            if (requestCode == AppCodes.REQUEST_APPOINTMENT_CANCEL && resultCode == Result.Ok)
                GetNotifications();
        }
    }
}
