/*
 * Backs a RecyclerView list of Candidate entries, showing each by its address and letting one row
 * be selected. SetData stores the list and calls RefreshLookup, which groups the entries by
 * GroupingFunction into ItemsLookup. The section and row counts, GetItem and both bind methods all
 * read that lookup, so SetData has to run before the list is shown. Tapping a row records its
 * adapter position and displayed address, then rebinds every row so only that position shows the
 * selected icon and blue background. GetSelectedValueName returns the text of the last tapped row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.App;
using HealthBooking.DAL.Models.Search;
using FFImageLoading;
using FFImageLoading.Views;
using HealthBooking.DAL.Models;

namespace HealthBooking.Droid.Support.Adapters
{
    public class AutoCompleteLocalAdapter : SectionedRecyclerViewAdapter<Candidate>
    {
        /// <summary>
        /// The list last passed to SetData. RefreshLookup groups it, so changes made to it appear
        /// only after RefreshLookup runs again.
        /// </summary>
        public List<Candidate> items { get; set; }

        /// <summary>
        /// Puts every item under the empty-string key, so the list forms a single section and
        /// ShowHeader is false.
        /// </summary>
        public static readonly Func<Candidate, string> DefaultGroupingFunction = m => string.Empty;

        public Func<Candidate, string> GroupingFunction { get; set; } = DefaultGroupingFunction;

        ILookup<string, Candidate> ItemsLookup { get; set; }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        protected virtual void OnItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
        }

        /// <summary>
        /// After SetData this is the same list object as items, so GetData hands back the caller's
        /// own list rather than a copy.
        /// </summary>
        public List<Candidate> GetCandidates = new List<Candidate>();

        
        public string SelectedName = "";
        /// <summary>
        /// Adapter position of the selected row, compared with each holder's AdapterPosition while
        /// binding. It stays -1 until RefreshLookup or a tap sets it.
        /// </summary>
        int selectedIndex = -1;

        public AutoCompleteLocalAdapter()
        {

        }

        public void SetData(List<Candidate> items)
        {

            this.items = items;
            GetCandidates = items;
            RefreshLookup();
        }

        public List<Candidate> GetData()
        {
            return GetCandidates;
        }

        public string GetSelectedValueName()
        {
          
                    return SelectedName;
            
        }

        public void RefreshLookup()
        {
            // Resetting to 0 marks the row at adapter position 0 as selected the next time rows
            // are bound.
            selectedIndex = 0;
            // Sorting by the same key before grouping lays the sections out in key order. An empty
            // list gives zero sections, and a null list makes OrderBy throw.
            ItemsLookup = items.OrderBy(GroupingFunction).ToLookup(GroupingFunction);
        }

        /// <summary>
        /// Delegates are compared by equality, so any other lambda counts as custom grouping and
        /// turns headers on, even one whose body also returns the empty string.
        /// </summary>
        public override bool ShowHeader => !GroupingFunction.Equals(DefaultGroupingFunction);

        public override int NumbersOfSections()
        {
            return ItemsLookup.Count;
        }

        public override int RowsInSection(int section)
        {
            var group = ItemsLookup.ElementAt(section);
            return group.Count();
        }

        public override Candidate GetItem(IndexPath indexPath)
        {
            var group = ItemsLookup.ElementAt(indexPath.SectionIndex);
            // A missing ItemIndex falls back to the first row of the section.
            return group.ElementAt(indexPath.ItemIndex ?? 0);
        }

        public override RecyclerView.ViewHolder OnCreateItemViewHolder(ViewGroup parent)
        {
            var view = LayoutInflater.From(parent.Context)
                    .Inflate(Resource.Layout.ItemSpealitiesAutoComplete, parent, false);

            return new ItemViewHolder(view);
        }

        public override void OnBindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath indexPath)
        {
            var viewHolder = holder as ItemViewHolder;
            var item = GetItem(indexPath);

            viewHolder.txtItemName.Text = item.Address;

            // Both branches set the icon and the background because a reused holder still carries
            // the look of the row it showed before.
            if (selectedIndex == viewHolder.AdapterPosition)
            {
                viewHolder.txtItemName.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.ic_selected_speciality, 0);
                viewHolder.relative.SetBackgroundResource(Resource.Color.baby_blue);
            }
            else
            {
                viewHolder.txtItemName.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.ic_selection_address, 0);
                viewHolder.relative.SetBackgroundColor(Color.Transparent);
            }

            // Bind runs again each time a holder is reused, so it only replaces the click action
            // that the holder's row runs.
            viewHolder.ClickAction = () =>
            {
                GetCandidates = items;
                var count = GetCandidates.Count;
                // The loop matches only when the holder's AdapterPosition lies in 0 to ItemCount -
                // 1. For any other position, such as -1 for a removed row, the selection is left
                // as it was.
                for (int index = 0; index < ItemCount; index++)
                {

                    if (viewHolder.AdapterPosition == index)
                    {
                        selectedIndex = index;
                        
                        viewHolder.txtItemName.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.ic_selected_speciality, 0);

                        // The stored name is the displayed text, which for this adapter is the
                        // candidate's address.
                        SelectedName = viewHolder.txtItemName.Text;
                        viewHolder.relative.SetBackgroundResource(Resource.Color.baby_blue);
                        break;
                    }
                   
                }
                // Rebinding every row clears the highlight from the previously selected row. For
                // example, tapping position 2 sets selectedIndex to 2, and after the rebind only
                // the holder at position 2 passes the check in OnBindItemViewHolder.
                NotifyDataSetChanged();
            };

        }

        public override RecyclerView.ViewHolder OnCreateSectionViewHolder(ViewGroup parent)
        {
            var view = LayoutInflater.From(parent.Context)
                  .Inflate(Resource.Layout.FindSpecialtyHeader, parent, false);
            return new SectionViewHolder(view);
        }

        public override void OnBindSectionViewHolder(RecyclerView.ViewHolder holder, int section)
        {
            var viewHolder = holder as SectionViewHolder;
            var group = ItemsLookup.ElementAt(section);

            // With the default grouping this key is the empty string.
            viewHolder.txtAlphabate.Text = group.Key;
        }


        public class ItemClickEventArgs : EventArgs
        {
            public IndexPath IndexPath { get; set; }
        }

        internal class ItemViewHolder : RecyclerView.ViewHolder
        {
            public TextView txtItemName { get; set; }
            public RelativeLayout relative { get; set; }

            public Button buttonSave { get; set; }

            public Action ClickAction { get; set; }

            public ItemViewHolder(View itemView) : base(itemView)
            {
                txtItemName = itemView.FindViewById<TextView>(Resource.Id.address);
                relative = itemView.FindViewById<RelativeLayout>(Resource.Id.relative);
                buttonSave = itemView.FindViewById<Button>(Resource.Id.buttonSave);
                // The handler is attached once per holder and runs whatever ClickAction the latest
                // bind stored, so reusing a holder does not stack up handlers.
                relative.Click += (sender, e) => ClickAction?.Invoke();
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
