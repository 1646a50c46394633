/*
 * Maps sections onto the flat positions RecyclerView uses. ItemCount adds each section's header
 * row and item rows, and IndexPathAt walks the sections, subtracting their row counts, to turn a
 * position back into a section and item. View type, holder creation and binding all go through
 * IndexPathAt. Section and row counts are asked anew on every call, with nothing cached.
 */
using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;

namespace HealthBooking.Droid.Support.Adapters
{
    /// <summary>
    /// A RecyclerView adapter of sections, each an optional header row followed by its item rows;
    /// subclasses answer by section and row, and this class maps those onto flat positions.
    /// </summary>
    public abstract class SectionedRecyclerViewAdapter<T> : RecyclerView.Adapter
    {
        /// <summary>
        /// A row: the section's header when ItemIndex is null, else that item of the section.
        /// </summary>
        public class IndexPath
        {
            public int SectionIndex { get; set; }
            public int? ItemIndex { get; set; }
        }

        const int SectionViewType = 0;
        const int ItemViewType = 1;

        public abstract bool ShowHeader { get; }
        public abstract int NumbersOfSections();
        public abstract int RowsInSection(int section);
        public abstract T GetItem(IndexPath indexPath);
        public abstract RecyclerView.ViewHolder OnCreateItemViewHolder(ViewGroup parent);
        public abstract void OnBindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath indexPath);
        public abstract RecyclerView.ViewHolder OnCreateSectionViewHolder(ViewGroup parent);
        public abstract void OnBindSectionViewHolder(RecyclerView.ViewHolder holder, int section);

        int HeaderRows => ShowHeader ? 1 : 0;

        public override int ItemCount => Enumerable.Range(0, NumbersOfSections()).Sum(section => HeaderRows + RowsInSection(section));

        /// <summary>
        /// The walk is linear on each call. With headers shown and sections of 2 and 3 items,
        /// position 4 passes section 0 (3 rows), leaving position 1 in section 1; taking away the
        /// header row gives item 0.
        /// </summary>
        IndexPath IndexPathAt(int position)
        {
            int section = 0;
            for (; section < NumbersOfSections(); section++)
            {
                int rows = HeaderRows + RowsInSection(section);
                if (position < rows)
                    break;
                position -= rows;
            }

            // When ShowHeader is false HeaderRows is 0, so the item is never negative and no row
            // reads as a header.
            int? item = position - HeaderRows;
            return new IndexPath { SectionIndex = section, ItemIndex = item < 0 ? null : item };
        }

        public override int GetItemViewType(int position) => IndexPathAt(position).ItemIndex == null ? SectionViewType : ItemViewType;

        /// <summary>
        /// viewType is the value GetItemViewType returned, so 0 builds a header holder and any
        /// other value builds an item holder.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) =>
            viewType == SectionViewType ? OnCreateSectionViewHolder(parent) : OnCreateItemViewHolder(parent);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var indexPath = IndexPathAt(position);
            if (indexPath.ItemIndex == null)
                OnBindSectionViewHolder(holder, indexPath.SectionIndex);
            else
                OnBindItemViewHolder(holder, indexPath);
        }
    }
}
