/*
 * Shows a list of predictions as tappable rows, optionally split into headed sections, and
 * remembers the row the user taps. SetData stores the list and calls RefreshLookup, which groups
 * the items with GroupingFunction into ItemsLookup. Section counts, row counts, item lookup and
 * header binding all read that lookup by position. Binding a row installs a click action that
 * records the tapped adapter position and the row's text, then rebinds everything so only the
 * matching row carries the tick and dark background.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using HealthBooking.DAL.Models.Search;
using System;
using System.Collections.Generic;
using System.Linq;
using static Android.Support.V7.Widget.RecyclerView;

namespace HealthBooking.Droid.Support.Adapters
{
    public class AutoCompleteAdapter : SectionedRecyclerViewAdapter<Prediction>
    {
        /// <summary>
        /// Maps every item to the empty key, so the lookup holds a single section keyed "" and
        /// ShowHeader stays false.
        /// </summary>
        public static readonly Func<Prediction, string> DefaultGroupingFunction = m => string.Empty;

        public class ItemClickEventArgs : EventArgs
        {
            public IndexPath IndexPath
            {
                get; set;
            }
        }

        public List<Prediction> items
        {
            get; set;
        }

        private ILookup<string, Prediction> ItemsLookup
        {
            get; set;
        }

        /// <summary>
        /// Only RefreshLookup reads this, so a new function takes effect the next time SetData or
        /// RefreshLookup runs.
        /// </summary>
        public Func<Prediction, string> GroupingFunction { get; set; } = DefaultGroupingFunction;

        public event EventHandler<ItemClickEventArgs> ItemClick;

        protected virtual void OnItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
        }

        public List<Prediction> GetPredictions = new List<Prediction>();
        /// <summary>
        /// Text of the last tapped row. It stays "" until a tap, and SetData does not clear it.
        /// </summary>
        public string SelectedName = "";
        /// <summary>
        /// Compared with each row's AdapterPosition on bind; -1 matches no bound row.
        /// </summary>
        int selectedIndex = -1;

        public AutoCompleteAdapter()
        {
        }

        /// <summary>
        /// items and GetPredictions both refer to the caller's list. Call this before the base
        /// adapter asks for sections, since ItemsLookup stays null until RefreshLookup runs.
        /// </summary>
        public void SetData(List<Prediction> items)
        {
            this.items = items;
            GetPredictions = items;
            RefreshLookup();
        }

        public List<Prediction> GetData()
        {
            return GetPredictions;

        }
        public string GetSelectedValueName()
        {
            return SelectedName;
        }

        /// <summary>
        /// Sorting before ToLookup puts sections in key order, because a lookup keeps groups in
        /// first-appearance order. The stable sort keeps items within a section in list order, so
        /// keys B, A, B give sections A then B. Setting selectedIndex to 0 ticks the row at adapter
        /// position 0 on its next bind. A null items list makes OrderBy throw.
        /// </summary>
        public void RefreshLookup()
        {
            selectedIndex = 0;
            ItemsLookup = items
                .OrderBy(GroupingFunction)
                .ToLookup(GroupingFunction);
        }

        public override bool ShowHeader
        {
            // Delegates are compared by equality, so any assigned function except the default
            // instance shows headers, even one that also returns "".
            get { return GroupingFunction != DefaultGroupingFunction; }
        }

        public override int NumbersOfSections()
        {
            return ItemsLookup.Count;
        }

        public override int RowsInSection(int section)
        {
            // ElementAt walks the groups from the start on every call, and an index past the last
            // section throws.
            var group = ItemsLookup.ElementAt(section);
            return group.Count();
        }

        public override Prediction GetItem(IndexPath indexPath)
        {
            var group = ItemsLookup.ElementAt(indexPath.SectionIndex);
            // A null ItemIndex falls back to 0, the section's first item.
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

            var prediction = GetItem(indexPath);
            viewHolder.txtItemName.Text = prediction.Description;
            // AdapterPosition counts across the whole adapter, the same number the click action
            // stores, not the section and item pair.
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

            // The holder's row runs its click action, which each bind replaces; it selects the
            // holder's current position.
            viewHolder.ClickAction = () =>
            {
                // Points GetData back at the current items list before recording the selection.
                GetPredictions = items;
                var count = GetPredictions.Count;

                // The loop accepts only a position from 0 to ItemCount - 1. Tapping position 3 of
                // 10 rows sets selectedIndex to 3 and SelectedName to that row's text. A holder
                // reporting -1 selects nothing, but the rebind still happens.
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
                // Rebinds every row so the previously ticked row goes back to the arrow icon and a
                // transparent background.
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
                // Subscribed once per holder, so each tap runs whichever ClickAction the latest
                // bind left.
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
