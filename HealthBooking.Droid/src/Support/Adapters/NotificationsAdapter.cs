/*
 * Supplies a sectioned RecyclerView with notification rows, all held in one titled section that
 * the constructor builds. The base adapter asks for section and row counts and fetches items by
 * IndexPath. Binding fills the doctor photo, name, specialty, notification time and appointment
 * date and time. Each row's Profile and Cancel buttons carry the whole notification as JSON in
 * their Tag. The view holder's click handlers read that JSON back and start an activity from the
 * Activity that was passed into the constructor and on to every holder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Newtonsoft.Json;
using FFImageLoading;
using FFImageLoading.Work;
using FFImageLoading.Views;
using Android.Graphics;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities.Models;
using HealthBooking.BL.Enum;
using HealthBooking.Utilities;
using static HealthBooking.Utilities.AppUtils;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.UI.Drawables;

namespace HealthBooking.Droid.Support.Adapters
{
	/// <summary>
	/// Notifications list adapter.
	/// </summary>
	public class NotificationsAdapter : SectionedRecyclerViewAdapter<NotificationData>
	{
		/// <summary>
		/// Sections are found by position with ElementAt over this dictionary, keyed by section
		/// title; the constructor adds exactly one entry, so section 0 is the only section.
		/// </summary>
		Dictionary<string, List<NotificationData>> IndexedTableItems;
		Activity context;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:HealthBooking.Droid.Support.Adapters.NotificationsAdapter"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="Title">Section title.</param>
		/// <param name="items">Items.</param>
		public NotificationsAdapter (Activity context, string Title, List<NotificationData> items)
		{
			this.context = context;
			this.IndexedTableItems = new Dictionary<string, List<NotificationData>>() { { Title, items } };
		}

		public override NotificationData GetItem (SectionedRecyclerViewAdapter<NotificationData>.IndexPath indexPath)
		{
			// A null ItemIndex becomes 0 through GetValueOrDefault and returns the first row;
			// IndexPath(0, 2) returns the third notification of the single section.
			return IndexedTableItems.ElementAt (indexPath.SectionIndex).Value [indexPath.ItemIndex.GetValueOrDefault ()];
		}

		public override RecyclerView.ViewHolder OnCreateItemViewHolder (ViewGroup parent)
		{
			var itemView = LayoutInflater.From (parent.Context).Inflate (Resource.Layout.ListLayout_Notification, parent, false);

			return new ItemViewHolder (context, itemView);
		}

		public override void OnBindItemViewHolder (RecyclerView.ViewHolder holder, SectionedRecyclerViewAdapter<NotificationData>.IndexPath indexPath)
		{
			ItemViewHolder vh = holder as ItemViewHolder;

			NotificationData dataItem = GetItem (indexPath);
			// The row is serialized once so both button tags hold the same snapshot, which the
			// click handlers deserialize on tap.
			string seralizedData = JsonConvert.SerializeObject(dataItem);

			// Load Image
			if (!string.IsNullOrEmpty(dataItem.Doctor.ImageURL))
			{
				string path = AzureStorageEndPoint_Doctor + dataItem.Doctor.ImageURL;

				ImageService.Instance.LoadUrl(path)
					  .Into(vh.imgDoctor);
			}
			else
			{
				// Holders are recycled, so the image is cleared here; without it a row with no
				// doctor photo would show the previous row's picture.
				vh.imgDoctor.SetImageBitmap(null);
			}
			// TimeStamp holds a DateTime in DateTime.ToBinary form, and FromBinary turns it back
			// into a DateTime before formatting.
			vh.txtWhen.Text = DateUtils.FormatDateTimeComplete(DateTime.FromBinary(dataItem.TimeStamp));
			vh.txtname.Text = dataItem.Doctor.Name;
			// An empty specialty code falls back to the general-practitioner string resource; any
			// other code is turned into display text by LangUtils.
			vh.txtSpeciality.Text = (string.IsNullOrEmpty(dataItem.Doctor.Specialty) ? (context.Resources.GetString(Resource.String.GeneralPractitioner)) : LangUtils.GetSpecialtyFromAppCode(dataItem.Doctor.Specialty));
			vh.txtDate.Text = DateUtils.FormatDateTimeDayMonth(dataItem.Appointment.Date);
			vh.txtTime.Text = DateUtils.FormatDateTimeHourMinutes(dataItem.Appointment.Date);

			// Both tags must be set on every bind, because the handlers cast Tag back to a string
			// and know nothing else about the row.
			vh.btnProfile.Tag = seralizedData;
			vh.btnCancel.Tag = seralizedData;
		}

		public override bool ShowHeader {
			get {
				// A header row is shown for the section, though its binding puts no data into it.
				return true;
			}
		}
		//! SECTIONED RECYCLER VIEW ADAPTER IMPLEMENTATION !//
		public override int RowsInSection (int section)
		{
			// The section number maps to a key by position, and the row count is the size of that
			// key's list.
			var key = IndexedTableItems.Keys.ElementAt (section);
			return IndexedTableItems [key].Count ();
		}

		public override int NumbersOfSections ()
		{
			return IndexedTableItems.Count;
		}
		//! El Metodo que inlfa la cabecera ! //

		public override RecyclerView.ViewHolder OnCreateSectionViewHolder (ViewGroup parent)
		{
			var itemView = LayoutInflater.From (parent.Context).Inflate (Resource.Layout.ListLayout_Section, parent, false);

			return new SectionViewHolder (itemView);
		}

		public override void OnBindSectionViewHolder (RecyclerView.ViewHolder holder, int section)
		{
			SectionViewHolder vh = holder as SectionViewHolder;
		}

		/// <summary>
		/// Views are looked up and click handlers attached only once, in the constructor; because
		/// the holder is reused for different rows, the handlers read the current row from the
		/// button Tag rather than capturing data.
		/// </summary>
		internal class ItemViewHolder : RecyclerView.ViewHolder
		{
			Activity context;
			LoadingDialog loading;

			public TextView txtWhen { get; set; }
			public CircularImageView imgDoctor { get; set; }
			public TextView txtname { get; set; }
			public TextView txtSpeciality { get; set; }
			public TextView txtDate { get; set; }
			public TextView txtTime { get; set; }

			public ImageView imgDelete { get; set; }
			public Button btnProfile { get; set; }
			public Button btnCancel { get; set; }

			public ItemViewHolder(Activity context, View itemView) : base (itemView)
			{
				this.context = context;

				txtWhen = itemView.FindViewById<TextView>(Resource.Id.txtWhen);
				imgDoctor = itemView.FindViewById<CircularImageView>(Resource.Id.imgDoctor);
				txtname = itemView.FindViewById<TextView>(Resource.Id.txtname);
				txtSpeciality = itemView.FindViewById<TextView>(Resource.Id.txtSpeciality);
				txtDate = itemView.FindViewById<TextView>(Resource.Id.txtDate);
				txtTime = itemView.FindViewById<TextView>(Resource.Id.txtTime);
				imgDelete = itemView.FindViewById<ImageView>(Resource.Id.imgDelete);
				btnProfile = itemView.FindViewById<Button>(Resource.Id.btnProfile);
				btnCancel = itemView.FindViewById<Button>(Resource.Id.btnCancel);

				imgDelete.Click += ImgDelete_Click;
				btnProfile.Click += BtnProfile_Click;
				btnCancel.Click += BtnCancel_Click;

				loading = new LoadingDialog();
			}
			private void BtnCancel_Click(object sender, EventArgs e)
			{
				// This relies on OnBindItemViewHolder having stored the row JSON in the Tag.
				string serializedNotification = (string)((Button)sender).Tag;
				NotificationData notification = JsonConvert.DeserializeObject<NotificationData>(serializedNotification);
				Intent intent = new Intent(context, typeof(Sections.Appointment.AppointmentCancelActivity));
				// The notification is serialized again into the "Notification" extra for the
				// cancel screen.
				intent.PutExtra("Notification", JsonConvert.SerializeObject(notification));
				// The activity has to match this request code in OnActivityResult to react to a
				// cancellation.
				context.StartActivityForResult(intent, AppCodes.REQUEST_APPOINTMENT_CANCEL);
			}

			private void BtnProfile_Click(object sender, EventArgs e)
			{
				string serializedNotification = (string)((Button)sender).Tag;
				NotificationData notification = JsonConvert.DeserializeObject<NotificationData>(serializedNotification);

				SeeAppointment(notification);
			}

			private void ImgDelete_Click(object sender, EventArgs e)
			{
			}

			/// <summary>
			/// Consult slots open AppointmentActivity and every other SlotType opens
			/// HomeAppointmentActivity; both get the doctor and appointment as JSON extras, with
			/// Interactable set to false.
			/// </summary>
			void SeeAppointment(NotificationData data)
			{
				if (data.Appointment.Type == SlotType.Consult)
				{
					Intent intent = new Intent(context, typeof(Sections.Appointment.AppointmentActivity));
					intent.PutExtra("Doctor", JsonConvert.SerializeObject(data.Doctor));
					intent.PutExtra("Appointment", JsonConvert.SerializeObject(data.Appointment));
					intent.PutExtra("Interactable", false);
					context.StartActivity(intent);
				}
				else
				{
					Intent intent = new Intent(context, typeof(Sections.Appointment.HomeAppointmentActivity));
					intent.PutExtra("Doctor", JsonConvert.SerializeObject(data.Doctor));
					intent.PutExtra("Appointment", JsonConvert.SerializeObject(data.Appointment));
					intent.PutExtra("Interactable", false);
					context.StartActivity(intent);
				}
			}
		}

		internal class SectionViewHolder : RecyclerView.ViewHolder
		{
			public SectionViewHolder (View itemView) : base (itemView)
			{
			}
		}
	}
}
