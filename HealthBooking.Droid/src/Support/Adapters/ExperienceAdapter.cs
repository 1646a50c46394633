/*
 * Shows one titled section of experience entries in a sectioned RecyclerView. The constructor
 * stores the given list under the title as the only dictionary entry. The base adapter then asks
 * for section and row counts. The bind methods fill the header with that title and each row with
 * the entry's date range, address, hospital name and specialty. Rows are found by section position
 * and item position through GetItem, which binding relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using HealthBooking.Droid.Support.Utils;
using HealthBooking.Utilities;
using HealthBooking.Utilities.Models;

namespace HealthBooking.Droid.Support.Adapters {
	public class ExperienceAdapter : SectionedRecyclerViewAdapter<ExperienceData> {
		/// <summary>
		/// Maps each section title to its rows. This adapter only adds an entry in the constructor,
		/// so there is a single section at position 0.
		/// </summary>
		private Dictionary<string, List<ExperienceData>> IndexedTableItems;
		private Activity context;
		/// <summary>
		/// The title given to the constructor; the header binder shows it for every section index.
		/// </summary>
		private string Key;

		public ExperienceAdapter(Activity context, string Title, List<ExperienceData> items) {
			this.context = context;
			Key = Title;
			IndexedTableItems = new Dictionary<string, List<ExperienceData>>();
			IndexedTableItems.Add(Title, items);
		}

		/// <summary>
		/// Finds the section by its position in the dictionary and the row by its index; a null
		/// ItemIndex is read as row 0.
		/// </summary>
		public override ExperienceData GetItem(IndexPath indexPath) {
			return IndexedTableItems.ElementAt(indexPath.SectionIndex).Value[indexPath.ItemIndex.GetValueOrDefault()];
		}

		public override RecyclerView.ViewHolder OnCreateItemViewHolder(ViewGroup parent) {
			var itemView = LayoutInflater.From(parent.Context)
				.Inflate(Resource.Layout.adapter_experience_list_details, parent, false);

			// Return
			return new ItemViewHolder(itemView);
		}

		public override void OnBindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath indexPath) {
			ItemViewHolder recViewHolder = holder as ItemViewHolder;
			ExperienceData item = GetItem(indexPath);

			// Builds "FROM - TO" in upper case. When ToDate is null only the start date is shown,
			// so an open-ended entry reads as a single date.
			string time = item.FromDate.FormatDateTimeMonthYear().ToUpper();
			time += item.ToDate != null ? " - " + item.ToDate.Value.FormatDateTimeMonthYear().ToUpper() : "";
			recViewHolder.txtDate.Text = time;

			recViewHolder.txtLocation.Text = item.Location.Address;
			recViewHolder.txtHospitalName.Text = item.HospitalName;
			// A null or empty Function falls back to the localized unavailable text; otherwise the
			// stored code is mapped to a specialty name by LangUtils.
			recViewHolder.txtFunction.Text = string.IsNullOrEmpty(item.Function) ?
				context.Resources.GetString(Resource.String.consultation_speciality_unavailable) :
				LangUtils.GetSpecialtyFromAppCode(item.Function);
		}

		public override bool ShowHeader => true;

		public override int RowsInSection(int section) {
			var key = IndexedTableItems.Keys.ElementAt(section);
			return IndexedTableItems[key].Count();
		}

		public override int NumbersOfSections() {
			return IndexedTableItems.Count;
		}

		public override RecyclerView.ViewHolder OnCreateSectionViewHolder(ViewGroup parent) {
			var itemView = LayoutInflater.From(parent.Context)
				.Inflate(Resource.Layout.adapter_section_textview, parent, false);

			return new SectionViewHolder(itemView);
		}

		public override void OnBindSectionViewHolder(RecyclerView.ViewHolder holder, int section) {
			SectionViewHolder viewHolder = holder as SectionViewHolder;
			// The header ignores the section index and always shows Key, which matches the single
			// section the constructor creates.
			viewHolder.txtTitle.Text = Key;
		}

		internal class ItemViewHolder : RecyclerView.ViewHolder {
			public TextView txtDate { get; set; }
			public TextView txtLocation { get; set; }
			public TextView txtHospitalName { get; set; }
			public TextView txtFunction { get; set; }

			public ItemViewHolder(View itemView) : base(itemView) {
				txtDate = itemView.FindViewById<TextView>(Resource.Id.txtDate);
				txtLocation = itemView.FindViewById<TextView>(Resource.Id.txtLocation);
				txtHospitalName = itemView.FindViewById<TextView>(Resource.Id.txtHospitalName);
				txtFunction = itemView.FindViewById<TextView>(Resource.Id.txtFunction);
			}
		}

		internal class SectionViewHolder : RecyclerView.ViewHolder {
			public TextView txtTitle { get; set; }

			public SectionViewHolder(View itemView) : base(itemView) {
				txtTitle = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
			}
		}
	}
}
