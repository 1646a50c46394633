/*
 * Shows country entries as tappable rows, grouped into optional headed sections, and tracks the
 * row the user taps. SetData stores the list and calls RefreshLookup, which builds ItemsLookup
 * with GroupingFunction. Section and row counts, GetItem and header binding all read that lookup
 * by position. Each row bind installs a click action that saves the tapped adapter position and
 * the row's text, then triggers a full rebind so the tick and dark background move to that row.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Support.V7.Widget.RecyclerView;

namespace HealthBooking.Droid.Support.Adapters
{
    public class CountryListviewAdapter : SectionedRecyclerViewAdapter<Models.CountryInfo>
    {
        /// <summary>
        /// Sends every country to the key "", which gives one section and no header.
        /// </summary>
        public static readonly Func<Models.CountryInfo, string> DefaultGroupingFunction = m => string.Empty;

        public class ItemClickEventArgs : EventArgs
        {
            public IndexPath IndexPath
            {
                get; set;
            }
        }

        public List<Models.CountryInfo> items
        {
            get; set;
        }

        private ILookup<string, Models.CountryInfo> ItemsLookup
        {
            get; set;
        }

        /// <summary>
        /// RefreshLookup is the only reader, so set this before SetData, or call RefreshLookup
        /// after changing it.
        /// </summary>
        public Func<Models.CountryInfo, string> GroupingFunction { get; set; } = DefaultGroupingFunction;

        public event EventHandler<ItemClickEventArgs> ItemClick;

        protected virtual void OnItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
        }

        public List<Models.CountryInfo> GetCountryInfos = new List<Models.CountryInfo>();
        /// <summary>
        /// Row text from the latest tap. It is "" until then and is not reset by SetData.
        /// </summary>
        public string SelectedName = "";
        /// <summary>
        /// Adapter position of the tapped row; -1 means no row is ticked.
        /// </summary>
        int selectedIndex = -1;

        public CountryListviewAdapter()
        {
        }

        /// <summary>
        /// The caller's list is shared by reference with items and GetData. Call this before any
        /// section query, since ItemsLookup is null until RefreshLookup runs.
        /// </summary>
        public void SetData(List<Models.CountryInfo> items)
        {
            this.items = items;
            GetCountryInfos = items;
            RefreshLookup();
        }

        public List<Models.CountryInfo> GetData()
        {
            return GetCountryInfos;

        }
        public string GetSelectedValueName()
        {
            return SelectedName;
        }

        /// <summary>
        /// Resetting selectedIndex to -1 clears the tick on reload, while SelectedName keeps its
        /// old text. Sorting first puts sections in key order, and the stable sort keeps countries
        /// within a group in list order, so keys C, A, C yield sections A then C.
        /// </summary>
        public void RefreshLookup()
        {
            selectedIndex = -1;
            ItemsLookup = items
                .OrderBy(GroupingFunction)
                .ToLookup(GroupingFunction);
        }

        public override bool ShowHeader
        {
            // Delegates are compared by equality, so only the default instance itself hides
            // headers.
            get { return GroupingFunction != DefaultGroupingFunction; }
        }

        public override int NumbersOfSections()
        {
            return ItemsLookup.Count;
        }

        public override int RowsInSection(int section)
        {
            // Each call walks the groups linearly from the start, and an out-of-range section
            // throws.
            var group = ItemsLookup.ElementAt(section);
            return group.Count();
        }

        public override Models.CountryInfo GetItem(IndexPath indexPath)
        {
            var group = ItemsLookup.ElementAt(indexPath.SectionIndex);
            // A missing ItemIndex means the first country of the section.
            return group.ElementAt(indexPath.ItemIndex.GetValueOrDefault());
        }

        public override RecyclerView.ViewHolder OnCreateItemViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.countrylistviewlayout, parent, false);

            return new ItemViewHolder(itemView);
        }

        public override void OnBindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath indexPath)
        {
            var viewHolder = holder as ItemViewHolder;

            var countryInfo = GetItem(indexPath);
            viewHolder.txtItemName.Text = countryInfo.Name;
            // Both sides are absolute adapter positions, so the check ignores section boundaries.
            if (selectedIndex == viewHolder.AdapterPosition)
            {
                viewHolder.txtItemName.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Mipmap.tick, 0);
                viewHolder.relative.SetBackgroundResource(Resource.Color.colorPrimaryDark);
            }
            else
            {
                viewHolder.txtItemName.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Mipmap.singlearrowforward, 0);
                viewHolder.relative.SetBackgroundColor(Color.Transparent);
            }

            // Each bind replaces the holder's click action, which its row runs on a tap; it marks
            // the holder's current position.
            viewHolder.ClickAction = () =>
            {
                // Acts as a bounds check: only a position from 0 to ItemCount - 1 is stored.
                // Tapping position 5 of 12 sets selectedIndex to 5. A holder reporting -1 changes
                // nothing but still triggers the rebind.
                for (int i = 0; i < ItemCount; i++)
                {
                    if (viewHolder.AdapterPosition == i)
                    {
                        selectedIndex = i;
                        viewHolder.txtItemName.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Mipmap.tick, 0);
                        SelectedName = viewHolder.txtItemName.Text;
                        viewHolder.relative.SetBackgroundResource(Resource.Color.colorPrimaryDark);

                        break;
                    }
                }
                // Redraws every row so the earlier selection loses its tick.
                NotifyDataSetChanged();
            };
        }

        public override RecyclerView.ViewHolder OnCreateSectionViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.sectionviewlayout, parent, false);
            return new SectionViewHolder(itemView);
        }

        public override void OnBindSectionViewHolder(RecyclerView.ViewHolder holder, int section)
        {
            var viewHolder = holder as SectionViewHolder;

            var group = ItemsLookup.ElementAt(section);
            viewHolder.txtAlphabate.Text = group.Key;
        }

        internal class ItemViewHolder : RecyclerView.ViewHolder
        {
            public TextView txtItemName { get; set; }
            public RelativeLayout relative { get; set; }
            public Button buttonSave { get; set; }
            public Action ClickAction { get; set; }

            public ItemViewHolder(View itemView) : base(itemView)
            {
                txtItemName = itemView.FindViewById<TextView>(Resource.Id.txtItem);
                relative = itemView.FindViewById<RelativeLayout>(Resource.Id.relative);
                buttonSave = itemView.FindViewById<Button>(Resource.Id.btnSave);
                // One subscription per holder, so each tap runs whichever ClickAction the latest
                // bind set.
                relative.Click += (object sender, EventArgs e) => ClickAction?.Invoke();
            }
        }

        internal class SectionViewHolder : RecyclerView.ViewHolder
        {
            public TextView txvGroupName { get; set; }
            public TextView txtAlphabate { get; set; }

            public SectionViewHolder(View itemView) : base(itemView)
            {
                txtAlphabate = itemView.FindViewById<TextView>(Resource.Id.txtAlphabate);
            }
        }
    }
}
