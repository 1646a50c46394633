/*
 * Binds a list of favourite doctors into rows of the list_item_search_doctor layout and turns taps
 * on a row into navigation or a favourite toggle. GetView serializes each DoctorData to JSON
 * through GetItem and stores that string in the Tag of the favourite image and of the profile
 * button. The click handlers parse the Tag back, so each tap acts on the doctor as it was when the
 * row was last bound. A favourite toggle goes through UserManager; on success the adapter reloads
 * the active user and calls GetFavorites on the owning FavouriteActivity. Care-type entries go to
 * booking, and other types open a profile.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using HealthBooking.BL.EntityManagers;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Droid.Sections.Appointment;
using HealthBooking.Droid.Sections.Profile;
using HealthBooking.Droid.Sections.SearchList;
using HealthBooking.Droid.Support.UI;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using StringUtils = HealthBooking.Droid.Support.Utils.StringUtils;
using HealthBooking.Utilities.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace HealthBooking.Droid.Support.Adapters
{
    public class ExpandableFavouriteListAdapter : BaseAdapter
    {
        /// <summary>
        /// The owning activity: rows are inflated from it, strings are read through it, activities
        /// are started with it, and GetFavorites is called on it after a toggle.
        /// </summary>
        private FavouriteActivity context;
        /// <summary>
        /// The caller's list is kept by reference, so Count and GetItem always index its current
        /// contents.
        /// </summary>
        private List<DoctorData> doctorList;

        public ExpandableFavouriteListAdapter(FavouriteActivity context, List<DoctorData> favorites)
        {
            this.context = context;
            this.doctorList = favorites;
        }

        private void ImgFavourite_Click(object sender, EventArgs e)
        {
            var imgFavorite = (ImageView)sender;
            // The Tag holds the JSON string written in GetView, and a fresh DoctorData is parsed
            // from it rather than looked up in doctorList by position.
            string doctorJson = (string)imgFavorite.Tag;
            var doctor = JsonConvert.DeserializeObject<DoctorData>(doctorJson);
            HandleFavorite(doctor);
        }

        private void BtnProfile_Click(object sender, EventArgs e)
        {
            var button = (Button)sender;
            string doctorJson = (string)button.Tag;
            var doctor = JsonConvert.DeserializeObject<DoctorData>(doctorJson);

            // Care entries skip the profile screen and go straight to booking, which matches the
            // search_doctor_book label that GetView puts on the button for them.
            if (doctor.Type != HealthBooking.BL.Enum.SlotType.Care)
                SeeProfile(doctor);
            else
                Book(doctor);
        }

        void SeeProfile(DoctorData doctor)
        {
            Intent intent = new Intent(context, typeof(DoctorProfileActivity));
            // The doctor travels as JSON under the "Doctor" extra, and Book uses the same key for
            // AppointmentActivity.
            intent.PutExtra("Doctor", JsonConvert.SerializeObject(doctor));
            context.StartActivity(intent);
        }

        void Book(DoctorData doctor)
        {
            Intent intent = new Intent(context, typeof(AppointmentActivity));
            intent.PutExtra("Doctor", JsonConvert.SerializeObject(doctor));
            context.StartActivity(intent);
        }

        /// <summary>
        /// A rating above n lights stars 0 through n, so the array needs at least five images. For
        /// example, 3.5 lights four stars and 3.0 lights three. Every star is switched off first.
        /// </summary>
        void HandleRating(ImageView[] ratingImages, float rating)
        {
            // Clearing every star first matters for recycled rows, which may still show a higher
            // rating from the doctor bound before.
            foreach (var star in ratingImages)
            {
                star.SetImageResource(Resource.Drawable.ic_star_off);
            }
            if (rating > 0)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.ic_star_on);
            }
            if (rating > 1)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.ic_star_on);
                ratingImages[1].SetImageResource(Resource.Drawable.ic_star_on);
            }
            if (rating > 2)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.ic_star_on);
                ratingImages[1].SetImageResource(Resource.Drawable.ic_star_on);
                ratingImages[2].SetImageResource(Resource.Drawable.ic_star_on);
            }
            if (rating > 3)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.ic_star_on);
                ratingImages[1].SetImageResource(Resource.Drawable.ic_star_on);
                ratingImages[2].SetImageResource(Resource.Drawable.ic_star_on);
                ratingImages[3].SetImageResource(Resource.Drawable.ic_star_on);
            }
            if (rating > 4)
            {
                ratingImages[0].SetImageResource(Resource.Drawable.ic_star_on);
                ratingImages[1].SetImageResource(Resource.Drawable.ic_star_on);
                ratingImages[2].SetImageResource(Resource.Drawable.ic_star_on);
                ratingImages[3].SetImageResource(Resource.Drawable.ic_star_on);
                ratingImages[4].SetImageResource(Resource.Drawable.ic_star_on);
            }
        }

        private void SetFavoriteState(ImageView favoriteImage, bool isFavorite)
        {
            // A null image is simply skipped. The favourite icon reuses the same on and off star
            // drawables as the rating.
            if (favoriteImage != null)
            {
                favoriteImage.SetImageResource
                    (isFavorite ? Resource.Drawable.ic_star_on : Resource.Drawable.ic_star_off);
            }
        }
        private void HandleFavorite(DoctorData data)
        {
            // The toggle is sent for the currently active user, and the third request argument is
            // an empty string.
            var user = UserManager.Instance.ActiveUser;

            var request = new ToggleFavoriteRequest(data.ID, user.Id, string.Empty);

            // The outcome arrives through the two callbacks below, not through a return value.
            var handler = new RequestHandler<ToggleFavoriteResponse>(OnToggleFavoritesSuccess, OnToggleFavoritesError);

            UserManager.ToogleFavorite(request, handler);
        }

        private void OnToggleFavoritesError(DAL.Base.RequestError error)
        {
            // The error code, as text, and the message from the RequestError are passed to
            // ErrorDialog together with the activity.
            ErrorDialog.Show(context, error.ErrorCode.ToString(), error.Message);
        }

        private void OnToggleFavoritesSuccess(ToggleFavoriteResponse response)
        {
            // The active user is reloaded before the activity fetches favourites again, because
            // GetView reads the favourite state from UserManager.Instance.IsDoctorFavorite.
            UserManager.Instance.ReloadActiveUser();
            context.GetFavorites();
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns the doctor as a JSON string wrapped as a Java object. GetView casts it back
            // to string, and that same string becomes the click Tags.
            return JsonConvert.SerializeObject(doctorList[position]);
        }

        public override long GetItemId(int position)
        {
            // The position serves as the id, so an id is not tied to a doctor and shifts when the
            // list changes.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Only a null convertView inflates a new row, so a recycled row is reused as it is and
            // every field below must be set on each call.
            convertView = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.list_item_search_doctor, null);

            var doctorJson = (string)GetItem(position);
            var doctor = JsonConvert.DeserializeObject<DoctorData>(doctorJson);

            var imgProfile = convertView.FindViewById<ImageView>(Resource.Id.imgProfile);
            var txtTitle = convertView.FindViewById<TextView>(Resource.Id.txtTitle);
            var txtSpecialty = convertView.FindViewById<TextView>(Resource.Id.txtSpecialty);
            var txtOtherInfo = convertView.FindViewById<TextView>(Resource.Id.txtOtherInfo);
            var txtPrice = convertView.FindViewById<TextView>(Resource.Id.txtPrice);

            var txtCommentCount = convertView.FindViewById<TextView>(Resource.Id.txtCommentCount);

            var imgFavorite = convertView.FindViewById<ImageView>(Resource.Id.imgFavorite);

            var imgRating = convertView.FindViewById<ImageView>(Resource.Id.imgRating);
            var imgRating1 = convertView.FindViewById<ImageView>(Resource.Id.imgRating1);
            var imgRating2 = convertView.FindViewById<ImageView>(Resource.Id.imgRating2);
            var imgRating3 = convertView.FindViewById<ImageView>(Resource.Id.imgRating3);
            var imgRating4 = convertView.FindViewById<ImageView>(Resource.Id.imgRating4);

            // The order matters because HandleRating lights stars from index 0, so imgRating is
            // the first star.
            var ratingImages = new ImageView[] { imgRating, imgRating1, imgRating2, imgRating3, imgRating4, };
            var btnProfile = convertView.FindViewById<Button>(Resource.Id.btnProfile);

            // A non-empty ImageURL is a relative path appended to
            // AppUtils.AzureStorageEndPoint_Doctor and loaded by FFImageLoading. An empty one
            // clears the bitmap so a recycled row does not keep the previous photo.
            if (!string.IsNullOrEmpty(doctor.ImageURL))
            {
                var imageUrl = AppUtils.AzureStorageEndPoint_Doctor + doctor.ImageURL;
                ImageService.Instance.LoadUrl(imageUrl).Into(imgProfile);
            }
            else
            {
                imgProfile.SetImageBitmap(null);
            }

            // Both branches fill the same fields. They differ only in the specialty placeholder
            // (search_doctor_specialty or search_doctor_type) and the button label (profile or
            // book), which matches what BtnProfile_Click does for each type.
            if (doctor.Type != HealthBooking.BL.Enum.SlotType.Care)
            {
                txtTitle.Text = string.IsNullOrEmpty(doctor.Name) ? context.Resources.GetString(Resource.String.search_doctor_name) : doctor.Name;
                txtSpecialty.Text = string.IsNullOrEmpty(doctor.Specialty) ? context.Resources.GetString(Resource.String.search_doctor_specialty) : LangUtils.GetSpecialtyFromAppCode(doctor.Specialty);
                // An empty Languages array shows the placeholder; otherwise the languages are
                // joined with " / ".
                txtOtherInfo.Text = doctor.Languages.Length == 0 ? context.Resources.GetString(Resource.String.search_doctor_languages) : StringUtils.GetLinkedLanguage(doctor.Languages, " / ");
                btnProfile.Text = context.Resources.GetString(Resource.String.search_doctor_profile);
                btnProfile.Tag = doctorJson;
            }
            else
            {
                txtTitle.Text = string.IsNullOrEmpty(doctor.Name) ? context.Resources.GetString(Resource.String.search_doctor_name) : doctor.Name;
                txtSpecialty.Text = string.IsNullOrEmpty(doctor.Specialty) ? context.Resources.GetString(Resource.String.search_doctor_type) : LangUtils.GetSpecialtyFromAppCode(doctor.Specialty);
                txtOtherInfo.Text = doctor.Languages.Length == 0 ? context.Resources.GetString(Resource.String.search_doctor_languages) : StringUtils.GetLinkedLanguage(doctor.Languages, " / ");
                btnProfile.Text = context.Resources.GetString(Resource.String.search_doctor_book);
                btnProfile.Tag = doctorJson;
            }
            // Only a positive cost is shown, with a euro sign appended: 40 gives "40€". Zero or
            // less leaves the field empty.
            txtPrice.Text = doctor.Cost > 0 ? doctor.Cost.ToString() + "€" : string.Empty;

            HandleRating(ratingImages, doctor.Rating);
            txtCommentCount.Text = doctor.Comments.ToString();
            // The favourite state comes from the active user in UserManager, not from the doctor
            // data.
            SetFavoriteState(imgFavorite, UserManager.Instance.IsDoctorFavorite(doctor.ID));

            imgFavorite.Tag = doctorJson;
            // Removing the handler before adding it keeps exactly one subscription when a recycled
            // row is bound again. Without this, each rebind would add a handler and one tap would
            // send several toggles.
            imgFavorite.Click -= ImgFavourite_Click;
            imgFavorite.Click += ImgFavourite_Click;

            btnProfile.Click -= BtnProfile_Click;
            btnProfile.Click += BtnProfile_Click;
            return convertView;
        }

        public override int Count
        {
            get
            {
                // The row count follows doctorList directly.
                return doctorList.Count;
            }
        }
    }
}
