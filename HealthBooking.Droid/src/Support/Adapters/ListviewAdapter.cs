/*
 * Backs a sectioned RecyclerView of ListInfo rows that the user can select and deselect. SetData
 * stores the rows, and RefreshLookup sorts and groups them by GroupingFunction into an ILookup
 * whose groups become the sections. Section counts, row counts, items and header text are all read
 * by position from that lookup, so RefreshLookup must run after every change to the rows or to the
 * grouping function. A click on a row toggles its name in SelectedItems and its adapter position
 * in selectedIndexes, then redraws the list; binding shows a row as selected when its position is
 * in selectedIndexes.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Support.UI;
using System;
using System.Linq;
using static Android.Support.V7.Widget.RecyclerView;
using static HealthBooking.Droid.Support.Adapters.SectionedRecyclerViewAdapter<HealthBooking.Droid.Models.ListInfo>;
using Color = Android.Graphics.Color;

namespace HealthBooking.Droid.Support.Adapters
{
    public class ListviewAdapter : SectionedRecyclerViewAdapter<ListInfo>
    {
        /// <summary>
        /// Carries the section-and-row IndexPath of an item to ItemClick handlers.
        /// </summary>
        public class ItemClickEventArgs : EventArgs
        {
            public IndexPath IndexPath { get; set; }
        }

        /// <summary>
        /// Looks up the row's views once for each inflated text_list_item: the name text, the
        /// clickable row layout and the button.
        /// </summary>
        internal class ItemViewHolder : RecyclerView.ViewHolder
        {
            public TextView txtItemName { get; set; }
            public RelativeLayout relative { get; set; }
            public Button buttonSave { get; set; }

            public ItemViewHolder(View itemView) : base(itemView)
            {
                txtItemName = itemView.FindViewById<TextView>(Resource.Id.txtItemName);
                relative = itemView.FindViewById<RelativeLayout>(Resource.Id.rltrv);
                buttonSave = itemView.FindViewById<Button>(Resource.Id.Button_Save);
            }
        }

        /// <summary>
        /// Header holder; OnBindSectionViewHolder sets txtAlphabate to the group key.
        /// </summary>
        internal class SectionViewHolder : RecyclerView.ViewHolder
        {
            public TextView txvGroupName { get; set; }
            public TextView txtAlphabate { get; set; }

            public SectionViewHolder(View itemView) : base(itemView)
            {
                txtAlphabate = itemView.FindViewById<TextView>(Resource.Id.txtAlphabate);
            }
        }

        public ListviewAdapter()
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        protected virtual void OnItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
        }

        /// <summary>
        /// Names of the selected rows, in click order, which GetSelectedValueName returns as an
        /// array. Entries are added and removed by name, so rows with equal names share one entry.
        /// </summary>
        public System.Collections.Generic.List<string> SelectedItems = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Adapter positions of the selected rows, checked when binding to draw the selected look.
        /// </summary>
        private System.Collections.Generic.List<int> selectedIndexes = new System.Collections.Generic.List<int>();

        /// <summary>
        /// Puts every item under the empty key, so the lookup has a single section. ShowHeader
        /// compares against this exact instance.
        /// </summary>
        public static readonly Func<ListInfo, string> DefaultGroupingFunction = m => string.Empty;

        public System.Collections.Generic.List<ListInfo> items { get; set; }

        public Func<ListInfo, string> GroupingFunction { get; set; } = DefaultGroupingFunction;

        private ILookup<string, ListInfo> ItemsLookup { get; set; }

        public void SetData(System.Collections.Generic.List<ListInfo> items)
        {
            this.items = items;
            RefreshLookup();
        }

        public System.Collections.Generic.List<ListInfo> GetData()
        {
            return items;
        }

        public string[] GetSelectedValueName()
        {
            return SelectedItems.ToArray();
        }

        /// <summary>
        /// Empties selectedIndexes but not SelectedItems, so names chosen before a reload stay in
        /// the result.
        /// </summary>
        public void RefreshLookup()
        {
            selectedIndexes = new System.Collections.Generic.List<int>();
            // OrderBy sorts keys with the default string comparer and is stable, and ToLookup
            // keeps that order. Example: Oslo, Berlin and Bonn grouped by first letter give
            // section B (Berlin, Bonn) and then section O (Oslo). A null key forms its own group.
            ItemsLookup = items.OrderBy(GroupingFunction).ToLookup(GroupingFunction);
        }

        /// <summary>
        /// Any delegate other than the default instance turns headers on, even one that also
        /// returns an empty string.
        /// </summary>
        public override bool ShowHeader => !Equals(GroupingFunction, DefaultGroupingFunction);

        public override int NumbersOfSections()
        {
            // One section per distinct key.
            return ItemsLookup.Count;
        }

        public override int RowsInSection(int section)
        {
            // ElementAt walks the lookup from its start, so each call costs time linear in the
            // section number.
            var sectionGroup = ItemsLookup.ElementAt(section);
            return sectionGroup.Count();
        }

        public override ListInfo GetItem(IndexPath indexPath)
        {
            var sectionGroup = ItemsLookup.ElementAt(indexPath.SectionIndex);
            // A null ItemIndex reads as row 0.
            return sectionGroup.ElementAt(indexPath.ItemIndex.GetValueOrDefault());
        }

        public override RecyclerView.ViewHolder OnCreateItemViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.text_list_item, parent, false);

            var viewHolder = new ItemViewHolder(itemView);

            // Added once, where the holder is made: each rebind would add another handler, and one
            // click would toggle the row as many times. The position is the holder's at click time.
            viewHolder.relative.Click += (object sender, EventArgs e) =>
            {
                // The loop only looks for the holder's current position among 0 to ItemCount-1. A
                // holder with no position (-1) matches nothing, so the selection is unchanged, but
                // the list still redraws.
                for (int i = 0; i < ItemCount; i++)
                {
                    if (viewHolder.AdapterPosition == i)
                    {
                        // A name not yet chosen is added together with its position. Otherwise
                        // both are removed, and List.Remove takes out only the first equal value.
                        if (!SelectedItems.Contains(viewHolder.txtItemName.Text))
                        {
                            selectedIndexes.Add(i);
                            SelectedItems.Add(viewHolder.txtItemName.Text);
                        }
                        else
                        {
                            selectedIndexes.Remove(i);
                            SelectedItems.Remove(viewHolder.txtItemName.Text);
                        }
                        break;
                    }
                }
                // Rebinds every row against the changed selectedIndexes.
                NotifyDataSetChanged();
            };

            return viewHolder;
        }

        public override void OnBindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath indexPath)
        {
            var viewHolder = holder as ItemViewHolder;
            var item = GetItem(indexPath);

            viewHolder.txtItemName.Text = item.Name;
            bool isExists = false;
            // Selection is decided only by the row's current adapter position; the item's name is
            // not checked here.
            for (int i = 0; i < selectedIndexes.Count; i++)
            {
                if (selectedIndexes[i] == viewHolder.AdapterPosition)
                {
                    isExists = true;
                    break;
                }
            }
            if (isExists)
            {
                // Selected rows get the check drawable after the text and the primary-colour
                // background. Other rows get check_icon and a transparent background, which also
                // clears the selected look from a reused holder.
                viewHolder.txtItemName.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.check, 0);
                viewHolder.relative.SetBackgroundResource(Resource.Color.colorPrimary);
            }
            else
            {
                viewHolder.txtItemName.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.check_icon, 0);
                viewHolder.relative.SetBackgroundColor(Color.Transparent);
            }
        }

        public override ViewHolder OnCreateSectionViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_header_view, parent, false);

            return new SectionViewHolder(itemView);
        }

        public override void OnBindSectionViewHolder(ViewHolder holder, int section)
        {
            var viewHolder = holder as SectionViewHolder;
            var sectionGroup = ItemsLookup.ElementAt(section);
            // The section key, such as a first letter, is the header text.
            viewHolder.txtAlphabate.Text = sectionGroup.Key;
        }
    }
}
