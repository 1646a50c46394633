/*
 * Feeds a sectioned RecyclerView with comment rows placed under a single header. The constructor
 * files the given list under the title in a one-entry dictionary, and RowsInSection, GetItem and
 * both binders read from it by section position. Binding a row loads the user photo from the user
 * storage endpoint, fills the name and comment text, and lights stars through HandleRating.
 * Binding the header shows the title and the list's count. Holders look up their views once when
 * created, so binding only assigns values.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;

namespace HealthBooking.Droid.Support.Adapters {
	/// <summary>
	/// Always shows a single section of comments, with a header that holds the title and the number
	/// of comments.
	/// </summary>
	public class CommentsAdapter : SectionedRecyclerViewAdapter<CommentData> {
		/// <summary>
		/// Holds exactly one entry keyed by the title, so NumbersOfSections returns 1 and every
		/// section index used here is 0.
		/// </summary>
		private Dictionary<string, List<CommentData>> IndexedTableItems;
		private Activity context;
		private string Key;
		private List<CommentData> items;

		public CommentsAdapter(Activity context, string Title, List<CommentData> items) {
			this.context = context;
			// The items list is shared with the dictionary entry, so the header count and the rows
			// come from the same list.
			this.items = items;
			Key = Title;
			IndexedTableItems = new Dictionary<string, List<CommentData>>();
			// Dictionary keys can't be null, so a null Title makes this Add throw.
			IndexedTableItems.Add(Title, items);
		}

		public override CommentData GetItem(IndexPath indexPath) {
			// The section is found by its position in the dictionary, and a missing ItemIndex
			// falls back to row 0. For example, section 0 with ItemIndex 2 returns the third
			// comment in the list.
			return IndexedTableItems.ElementAt(indexPath.SectionIndex).Value[indexPath.ItemIndex.GetValueOrDefault()];
		}

		public override RecyclerView.ViewHolder OnCreateItemViewHolder(ViewGroup parent) {
			// Passing parent with attachToRoot false gives the row its layout parameters but
			// leaves adding it to the RecyclerView.
			var itemView = LayoutInflater.From(parent.Context)
				.Inflate(Resource.Layout.adapter_comment_list_details, parent, false);

			// Return
			return new ItemViewHolder(itemView);
		}

		public override void OnBindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath indexPath) {
			ItemViewHolder recViewHolder = holder as ItemViewHolder;
			CommentData item = GetItem(indexPath);

			// A row without a photo clears whatever image its recycled view showed before.
			if (!string.IsNullOrEmpty(item.UserPhotoURI)) {
				// The photo path is appended directly to the endpoint string, with no separator
				// added between them.
				var imageURL = AppUtils.AzureStorageEndPoint_User + item.UserPhotoURI;
				FFImageLoading.ImageService.Instance
				.LoadUrl(imageURL)
				.Into(recViewHolder.imgDoctor);
			}
			else {
				recViewHolder.imgDoctor.SetImageBitmap(null);
			}

			recViewHolder.txtname.Text = item.UserName;
			recViewHolder.txtComment.Text = item.Comment;
			// HandleRating fills stars from index 0 upward, so the array order set in
			// ItemViewHolder decides which star lights first.
			HandleRating(recViewHolder.imageViewArray, item.Rating);
		}

		public override bool ShowHeader => true;

		public override int RowsInSection(int section) {
			var key = IndexedTableItems.Keys.ElementAt(section);
			// Counts the same list object that the header count reads, so the row count and the
			// number in the header agree.
			return IndexedTableItems[key].Count();
		}

		public override int NumbersOfSections() {
			return IndexedTableItems.Count;
		}

		public override RecyclerView.ViewHolder OnCreateSectionViewHolder(ViewGroup parent) {
			var itemView = LayoutInflater.From(parent.Context)
				.Inflate(Resource.Layout.adapter_comment_list_section, parent, false);

			return new SectionViewHolder(itemView);
		}

		public override void OnBindSectionViewHolder(RecyclerView.ViewHolder holder, int section) {
			SectionViewHolder viewHolder = holder as SectionViewHolder;
			// Key is the same string as the dictionary key, so the title can be read without
			// looking the section up.
			viewHolder.txtTitle.Text = Key;
			// The count shows how many comments are in the list, not a total from the server.
			viewHolder.txtCommentCount.Text = this.items.Count().ToString();
		}

		/// <summary>
		/// Same rounding as for profiles: the rating is rounded up to whole stars, capped at 5, and
		/// a rating of 0 or less sets none. Every star is cleared first.
		/// </summary>
		private void HandleRating(ImageView[] ratingImages, float rating) {
			// Holders are recycled, so any stars left from an earlier row are cleared before new
			// ones are set.
			foreach (var star in ratingImages) {
				star.SetImageBitmap(null);
			}

			// Each range covers (n-1, n], so a rating of 2.5 fails the first two checks and lights
			// three stars, while exactly 2.0 lights two.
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
		/// Caches the row's views, including the five stars gathered into one array for
		/// HandleRating.
		/// </summary>
		internal class ItemViewHolder : RecyclerView.ViewHolder {

			public UI.Drawables.CircularImageView imgDoctor { get; set; }
			public ImageView imgStar1 { get; set; }
			public ImageView imgStar2 { get; set; }
			public ImageView imgStar3 { get; set; }
			public ImageView imgStar4 { get; set; }
			public ImageView imgStar5 { get; set; }
			public ImageView[] imageViewArray { get; set; }

			public TextView txtname { get; set; }
			public TextView txtComment { get; set; }

			public ItemViewHolder(View itemView) : base(itemView) {

				imgDoctor = itemView.FindViewById<UI.Drawables.CircularImageView>(Resource.Id.imgDoctor);
				imgStar1 = itemView.FindViewById<ImageView>(Resource.Id.imgStar1);
				imgStar2 = itemView.FindViewById<ImageView>(Resource.Id.imgStar2);
				imgStar3 = itemView.FindViewById<ImageView>(Resource.Id.imgStar3);
				imgStar4 = itemView.FindViewById<ImageView>(Resource.Id.imgStar4);
				imgStar5 = itemView.FindViewById<ImageView>(Resource.Id.imgStar5);
				// imageViewArray[0] is imgStar1, so the first star in the layout is the first one
				// lit.
				imageViewArray = new ImageView[] { imgStar1, imgStar2, imgStar3, imgStar4, imgStar5 };
				txtname = itemView.FindViewById<TextView>(Resource.Id.txtname);
				txtComment = itemView.FindViewById<TextView>(Resource.Id.txtComment);
			}
		}

		internal class SectionViewHolder : RecyclerView.ViewHolder {
			public TextView txtTitle { get; set; }
			public TextView txtCommentCount { get; set; }

			public SectionViewHolder(View itemView) : base(itemView) {
				txtTitle = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
				txtCommentCount = itemView.FindViewById<TextView>(Resource.Id.txtCommentsCount);
			}
		}
	}
}
