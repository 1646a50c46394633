/*
 * Lists doctors and services grouped into one section per day for a sectioned RecyclerView. The
 * constructor sorts the doctors by distance and places each one under every given date that falls
 * on the same calendar day, so dates without a match get no section. Binding fills a row from one
 * DoctorData and stores that item as JSON in the Tag of the action button and of the favourite
 * icon. The holder's click handlers read the Tag back, so a recycled holder acts on the row it
 * last showed. Clicks open a profile, start a service booking or toggle a favourite, and the last
 * two first send a guest to sign-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using HealthBooking.BL.Enum;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Droid.Sections.Appointment;
using HealthBooking.Droid.Sections.Profile;
using HealthBooking.Droid.Sections.SignIn;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;
using Newtonsoft.Json;
using StringUtils = HealthBooking.Utilities.StringUtils;

namespace HealthBooking.Droid.Support.Adapters {
	public class ProfileListviewAdapter : SectionedRecyclerViewAdapter<DoctorData> {
		/// <summary>
		/// Keys are the given dates that matched at least one doctor; each list keeps the distance
		/// order set in the constructor.
		/// </summary>
		private Dictionary<DateTime, List<DoctorData>> IndexedTableItems;
		private Activity context;
		private List<DateTime> dates;
		private List<DoctorData> doctors;

		public ProfileListviewAdapter(Activity context, List<DateTime> dates, List<DoctorData> doctors) {
			this.context = context;
			this.dates = dates;
			IndexedTableItems = new Dictionary<DateTime, List<DoctorData>>();
			// Sorting before grouping puts the nearest entries first in each section, because each
			// list is filled in this order.
			this.doctors = doctors.OrderBy(o => o.Distance).ToList();

			foreach (var date in this.dates) {
				foreach (var doctor in this.doctors) {
					// Only the calendar day is compared, so the time parts of both values are
					// ignored. Example: dates [Mon 09:00, Tue 09:00] and doctors A (Mon, 2 km), B
					// (Tue, 1 km), C (Mon, 0.5 km) give Mon: [C, A] and Tue: [B]. An equal date
					// repeated in the list adds its doctors again under the same key.
					if (doctor.AvailabilityDate.Day == date.Day &&
						doctor.AvailabilityDate.Month == date.Month &&
						doctor.AvailabilityDate.Year == date.Year) {

						if (IndexedTableItems.ContainsKey(date)) {
							IndexedTableItems[date].Add(doctor);
						}
						else {
							IndexedTableItems.Add(date, new List<DoctorData>() { doctor });
						}
					}
				}
			}
		}

		public override DoctorData GetItem(IndexPath indexPath) {
			// Uses the same lookup as the row count and the header: the section by dictionary
			// position and the row by index, with a null ItemIndex read as row 0.
			return IndexedTableItems.ElementAt(indexPath.SectionIndex).Value[indexPath.ItemIndex.GetValueOrDefault()];
		}

		public override void OnBindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath indexPath) {
			ItemViewHolder recViewHolder = holder as ItemViewHolder;
			var item = GetItem(indexPath);
			// This JSON copy goes into both Tags below, so the click handlers can rebuild the item
			// without a reference back to this adapter.
			var serializedItem = JsonConvert.SerializeObject(item);

			// The image is only loaded when a URL is present; otherwise a recycled holder's image
			// is cleared.
			if (!string.IsNullOrEmpty(item.ImageURL)) {
				var imageURL = AppUtils.AzureStorageEndPoint_Doctor + item.ImageURL;
				FFImageLoading.ImageService.Instance
				.LoadUrl(imageURL)
				.Into(recViewHolder.imgDoctor);
			}
			else {
				recViewHolder.imgDoctor.SetImageBitmap(null);
			}

			// Any type other than SlotType.Service is laid out as a consultation,
			// teleconsultations included.
			if (item.Type != SlotType.Service) {
				// CONSULTATIONS
				recViewHolder.txtname.Text = string.IsNullOrEmpty(item.Name) ?
				context.Resources.GetString(Resource.String.doctor_name_unavailable) : item.Name;

				recViewHolder.txtSpeciality.Text = string.IsNullOrEmpty(item.Specialty) ?
				context.Resources.GetString(Resource.String.consultation_speciality_unavailable) :
				LangUtils.GetSpecialtyFromAppCode(item.Specialty);

				// An empty Languages array shows the unavailable text; otherwise the languages are
				// joined with " / ".
				recViewHolder.txtLanguage.Text = item.Languages.Length == 0 ?
				context.Resources.GetString(Resource.String.consultation_language_unavailable) : Utils.StringUtils.GetLinkedLanguage(item.Languages, " / ");

				recViewHolder.txtDistance.Text = StringUtils.GetFormattedDistance(item.Distance);

				// For consultations the type icon marks only teleconsultations; for services it is
				// always shown.
				recViewHolder.imgType.Visibility = item.Type == SlotType.Tele_Consultation ? ViewStates.Visible : ViewStates.Gone;

				recViewHolder.seeProfileOption.Text = context.Resources.GetString(Resource.String.see_profile);
				recViewHolder.seeProfileOption.Tag = serializedItem;
			}
			else {
				// SERVICES
				recViewHolder.txtname.Text = string.IsNullOrEmpty(item.Name) ?
				context.Resources.GetString(Resource.String.doctor_name_unavailable) : item.Name;

				recViewHolder.txtSpeciality.Text = string.IsNullOrEmpty(item.Specialty) ?
				context.Resources.GetString(Resource.String.service_caption_unavailable) :
				LangUtils.GetSpecialtyFromAppCode(item.Specialty);

				recViewHolder.txtLanguage.Text = item.Languages.Length == 0 ?
				context.Resources.GetString(Resource.String.consultation_language_unavailable) : Utils.StringUtils.GetLinkedLanguage(item.Languages, " / ");

				// For services this field shows a wait-time range instead of a distance: both
				// formatted times are joined by " - " and followed by the localized estimated
				// word. A MinWaitTime of zero or less shows the unavailable text, whatever
				// MaxWaitTime is.
				recViewHolder.txtDistance.Text = item.MinWaitTime > 0 ?
				StringUtils.GetFormattedWaitTime(item.MinWaitTime) + " - " + StringUtils.GetFormattedWaitTime(item.MaxWaitTime) + " " + context.Resources.GetString(Resource.String.estimated) :
				context.Resources.GetString(Resource.String.wait_time_unavailable);

				recViewHolder.imgType.Visibility = ViewStates.Visible;

				recViewHolder.seeProfileOption.Text = context.Resources.GetString(Resource.String.book);
				recViewHolder.seeProfileOption.Tag = serializedItem;
			}

			// A cost of zero or less leaves the fee blank rather than showing "0€".
			recViewHolder.txtFees.Text = item.Cost > 0 ? item.Cost.ToString() + "€" : string.Empty;

			// HandleRating clears every star first, so recycled holders keep no stars from an
			// earlier row.
			HandleRating(recViewHolder.imageViewArray, item.Rating);

			recViewHolder.textComments.Text = item.Comments.ToString();

			// The icon is set from UserManager's favourite check on every bind, so a recycled
			// holder never keeps the previous row's state.
			SetFavoriteState(recViewHolder.imgFavourite, UserManager.Instance.IsDoctorFavorite(item.ID));
			recViewHolder.imgFavourite.Tag = serializedItem;
		}

		public override RecyclerView.ViewHolder OnCreateItemViewHolder(ViewGroup parent) {
			var itemView = LayoutInflater.From(parent.Context)
				.Inflate(Resource.Layout.adapter_doctor_list_details, parent, false);

			// Return
			return new ItemViewHolder(context, itemView);
		}

		public override bool ShowHeader => true;

		public override int RowsInSection(int section) {
			// Section positions follow the dictionary's key order, the same order GetItem and the
			// header binder use.
			var key = IndexedTableItems.Keys.ElementAt(section);
			return IndexedTableItems[key].Count();
		}

		public override int NumbersOfSections() {
			return IndexedTableItems.Count;
		}

		public override RecyclerView.ViewHolder OnCreateSectionViewHolder(ViewGroup parent) {
			var itemView = LayoutInflater.From(parent.Context)
				.Inflate(Resource.Layout.adapter_doctor_list_section, parent, false);

			return new SectionViewHolder(itemView);
		}

		public override void OnBindSectionViewHolder(RecyclerView.ViewHolder holder, int section) {
			SectionViewHolder viewHolder = holder as SectionViewHolder;
			// The header reads the date of the dictionary section, which leaves out empty dates
			// just as the rows do.
			DateTime date = IndexedTableItems.Keys.ElementAt(section);
			var weekDay = DateUtils.FormatWeekDay(date);
			var day = DateUtils.FormatDateTimeDayMonth(date);
			var time = DateUtils.FormatDateTimeHour(date);

			viewHolder.txtDay.Text = weekDay;
			viewHolder.txtDate.Text = day;
			viewHolder.txtTime.Text = string.Empty;
		}

		/// <summary>
		/// Clears all stars, then lights a count equal to the rating rounded up, capped at five.
		/// For example, 0.5 gives one star, 2.5 gives three and 4.2 gives five; zero or a negative
		/// rating gives none. The array needs at least five entries, as the holder builds it.
		/// </summary>
		private void HandleRating(ImageView[] ratingImages, float rating) {
			foreach (var star in ratingImages) {
				star.SetImageBitmap(null);
			}

			if (rating > 0 && rating <= 1) {
				ratingImages[0].SetImageResource(Resource.Drawable.StarVote);
				return;
			}

			if (rating > 1 && rating <= 2) {
				ratingImages[0].SetImageResource(Resource.Drawable.StarVote);
				ratingImages[1].SetImageResource(Resource.Drawable.StarVote);
				return;
			}

			if (rating > 2 && rating <= 3) {
				ratingImages[0].SetImageResource(Resource.Drawable.StarVote);
				ratingImages[1].SetImageResource(Resource.Drawable.StarVote);
				ratingImages[2].SetImageResource(Resource.Drawable.StarVote);
				return;
			}

			if (rating > 3 && rating <= 4) {
				ratingImages[0].SetImageResource(Resource.Drawable.StarVote);
				ratingImages[1].SetImageResource(Resource.Drawable.StarVote);
				ratingImages[2].SetImageResource(Resource.Drawable.StarVote);
				ratingImages[3].SetImageResource(Resource.Drawable.StarVote);
				return;
			}

			if (rating > 4) {
				ratingImages[0].SetImageResource(Resource.Drawable.StarVote);
				ratingImages[1].SetImageResource(Resource.Drawable.StarVote);
				ratingImages[2].SetImageResource(Resource.Drawable.StarVote);
				ratingImages[3].SetImageResource(Resource.Drawable.StarVote);
				ratingImages[4].SetImageResource(Resource.Drawable.StarVote);
			}
		}

		/// <summary>
		/// Does nothing when the holder found no favourite view.
		/// </summary>
		private void SetFavoriteState(ImageView favoriteImage, bool isFavorite) {
			favoriteImage?.SetImageResource(isFavorite ? Resource.Drawable.Favourites : Resource.Drawable.Favourites_Inactive);
		}

		internal class ItemViewHolder : RecyclerView.ViewHolder {
			/// <summary>
			/// Kept so the click handlers can start activities and show dialogs from the hosting
			/// screen.
			/// </summary>
			private Activity context;

			// Holder
			public UI.Drawables.CircularImageView imgDoctor { get; set; }
			public TextView txtname { get; set; }

			public ImageView imgStar1 { get; set; }
			public ImageView imgStar2 { get; set; }
			public ImageView imgStar3 { get; set; }
			public ImageView imgStar4 { get; set; }
			public ImageView imgStar5 { get; set; }
			public ImageView[] imageViewArray { get; set; }

			public ImageView imgFavourite { get; set; }
			public TextView txtSpeciality { get; set; }
			public TextView txtLanguage { get; set; }
			public TextView txtFees { get; set; }
			public TextView txtDistance { get; set; }
			public TextView textComments { get; set; }
			public Button seeProfileOption { get; set; }

			public ImageView imgType { get; set; }

			public ItemViewHolder(Activity context, View itemView) : base(itemView) {
				this.context = context;

				imgDoctor = itemView.FindViewById<UI.Drawables.CircularImageView>(Resource.Id.imgDoctor);
				txtname = itemView.FindViewById<TextView>(Resource.Id.txtname);

				imgStar1 = itemView.FindViewById<ImageView>(Resource.Id.imgStar1);
				imgStar2 = itemView.FindViewById<ImageView>(Resource.Id.imgStar2);
				imgStar3 = itemView.FindViewById<ImageView>(Resource.Id.imgStar3);
				imgStar4 = itemView.FindViewById<ImageView>(Resource.Id.imgStar4);
				imgStar5 = itemView.FindViewById<ImageView>(Resource.Id.imgStar5);
				// Ordered from the first to the fifth star so that HandleRating can light them by
				// index.
				imageViewArray = new ImageView[] { imgStar1, imgStar2, imgStar3, imgStar4, imgStar5 };

				imgFavourite = itemView.FindViewById<ImageView>(Resource.Id.imgFav);
				txtSpeciality = itemView.FindViewById<TextView>(Resource.Id.txtSpeciality);
				txtLanguage = itemView.FindViewById<TextView>(Resource.Id.txtLanguage);
				txtFees = itemView.FindViewById<TextView>(Resource.Id.txtFees);
				txtDistance = itemView.FindViewById<TextView>(Resource.Id.txtDistance);
				textComments = itemView.FindViewById<TextView>(Resource.Id.textComments);
				seeProfileOption = itemView.FindViewById<Button>(Resource.Id.btnBook);

				imgType = itemView.FindViewById<ImageView>(Resource.Id.imgType);

				// Events
				seeProfileOption.Click += SeeProfileOption_Click;
				// Both handlers are attached once per holder. Because they read the Tag at click
				// time, they act on whatever item was bound last.
				imgFavourite.Click += ImgFavourite_Click;
			}

			private void ImgFavourite_Click(object sender, EventArgs e) {
				string data = (string)((ImageView)sender).Tag;
				DoctorData doctor = JsonConvert.DeserializeObject<DoctorData>(data);
				HandleFavorite(doctor);
			}

			/// <summary>
			/// Consultations go straight to the profile screen with no sign-in check. A service
			/// instead requires a signed-in user and then goes through Book.
			/// </summary>
			private void SeeProfileOption_Click(object sender, EventArgs e) {
				string data = (string)((Button)sender).Tag;
				DoctorData doctor = JsonConvert.DeserializeObject<DoctorData>(data);

				if (doctor.Type != SlotType.Service) {
					SeeProfile(doctor);
					return;
				}

				var canBook = HandleSignedInUser(doctor.Type);
				if (!canBook) {
					return;
				}

				Book(doctor);
			}

			private void SeeProfile(DoctorData doctor) {
				Intent intent = new Intent(context, typeof(DoctorProfileActivity));
				intent.PutExtra("Doctor", JsonConvert.SerializeObject(doctor));
				context.StartActivity(intent);
			}

			/// <summary>
			/// Like SeeProfile, this hands the doctor to the next screen as JSON under the "Doctor"
			/// extra.
			/// </summary>
			private void Book(DoctorData doctor) {
				if (doctor.MinWaitTime > 0) {
					// Service has waiting time assigned. Proceed.
					Intent intent = new Intent(context, typeof(ServiceAppointmentActivity));
					intent.PutExtra("Doctor", JsonConvert.SerializeObject(doctor));
					context.StartActivity(intent);
				}
				else {
					// Service without waiting time assigned. Show warning.
					ErrorDialog.Show(context, context.Resources.GetString(Resource.String.appointment), context.Resources.GetString(Resource.String.service_without_appointments));
				}
			}

			private void HandleFavorite(DoctorData data) {
				// A guest is sent to sign-in instead, so a favourite is only toggled while someone
				// is signed in.
				if (!HandleSignedInUser(data.Type)) {
					return;
				}

				var activeUser = UserManager.Instance.ActiveUser;
				// The request carries the doctor's ID, the active user's ID and a city-and-country
				// string taken from the doctor's address. The result arrives later through one of
				// the two callbacks below.
				var request = new ToggleFavoriteRequest(data.ID, activeUser.Id, StringUtils.GetCityAndCountry(data?.Location?.Address));

				RequestHandler<ToggleFavoriteResponse> rh = new RequestHandler<ToggleFavoriteResponse>(OnToggleFavoritesSuccess, OnToggleFavoritesError);
				UserManager.ToogleFavorite(request, rh);
			}

			private void OnToggleFavoritesError(DAL.Base.RequestError error) {
				// Shows the error code as the dialog title and the error message as its text.
				ErrorDialog.Show(context, error.ErrorCode.ToString(), error.Message);
			}

			private void OnToggleFavoritesSuccess(ToggleFavoriteResponse response) {
				// The icon follows response.IsFavorite rather than flipping what was shown before
				// the tap.
				imgFavourite?.SetImageResource(response.IsFavorite ? Resource.Drawable.Favourites :
				Resource.Drawable.Favourites_Inactive);

				// Update active user data
				UserManager.Instance.ReloadActiveUser();
			}

			/// <summary>
			/// Without an active user, opens SignInHomeActivity with the slot type as JSON under
			/// "DashboardType" and the ClearTop flag, then returns false so the caller stops. With
			/// a user it returns true and does nothing else.
			/// </summary>
			private bool HandleSignedInUser(SlotType type) {
				if (!UserManager.Instance.HasActiveUser) {
					var intent = new Intent(Application.Context, typeof(SignInHomeActivity));
					intent.PutExtra("DashboardType", JsonConvert.SerializeObject(type));
					intent.SetFlags(ActivityFlags.ClearTop);
					context.StartActivity(intent);
					return false;
				}

				return true;
			}
		}

		internal class SectionViewHolder : RecyclerView.ViewHolder {
			public TextView txtDay { get; set; }

			public TextView txtDate { get; set; }

			public TextView txtTime { get; set; }

			public SectionViewHolder(View itemView) : base(itemView) {
				txtDay = itemView.FindViewById<TextView>(Resource.Id.txtDay);
				txtDate = itemView.FindViewById<TextView>(Resource.Id.txtDate);
				txtTime = itemView.FindViewById<TextView>(Resource.Id.txtTime);
			}
		}
	}
}
