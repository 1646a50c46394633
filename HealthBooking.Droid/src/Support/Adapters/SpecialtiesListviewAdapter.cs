/*
 * Backs a RecyclerView list of plain strings and lets one row be selected. SetData copies the
 * given array into a new list and calls RefreshLookup, which groups the strings by
 * GroupingFunction. NumbersOfSections, RowsInSection, GetItem and both bind methods read that
 * lookup, so SetData has to come first. A row tap stores its adapter position and displayed text,
 * then rebinds every row so only that position is highlighted. GetSelectedValueName returns that
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.App;

namespace HealthBooking.Droid.Support.Adapters
{
    public class SpecialtiesListviewAdapter : SectionedRecyclerViewAdapter<string>
    {
        /// <summary>
        /// SetData builds this as a new list from the array, so later changes to the array do not
        /// reach the adapter.
        /// </summary>
        public List<string> items { get; set; }

        public static readonly Func<string, string> DefaultGroupingFunction = m => string.Empty;

        public Func<string, string> GroupingFunction { get; set; } = DefaultGroupingFunction;

        ILookup<string, string> ItemsLookup { get; set; }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        protected virtual void OnItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
        }

        /// <summary>
        /// After SetData this is the same list object as items, and GetData returns it.
        /// </summary>
        public List<string> GetSpecialites = new List<string>();

        public string SelectedName = "";
        /// <summary>
        /// -1 matches no bound row, so nothing is highlighted until a tap.
        /// </summary>
        int selectedIndex = -1;

        public SpecialtiesListviewAdapter()
        {

        }

        public void SetData(string[] items)
        {
            
            this.items = items.ToList();
            GetSpecialites = this.items;
            RefreshLookup();
        }

        public List<string> GetData()
        {
            return GetSpecialites;
        }

        public string GetSelectedValueName()
        {
                    return SelectedName;
        }

        public void RefreshLookup()
        {
            // Resetting to -1 leaves no row highlighted after new data, but SelectedName keeps its
            // previous value.
            selectedIndex = -1;
            // OrderBy is stable, so strings keep their list order within a section. For example,
            // grouping by first letter turns [Cardiology, Anatomy, Cancer] into section A with
            // Anatomy, then section C with Cardiology and Cancer.
            ItemsLookup = items.OrderBy(GroupingFunction).ToLookup(GroupingFunction);
        }

        /// <summary>
        /// Headers appear only when GroupingFunction holds a delegate that is not equal to
        /// DefaultGroupingFunction.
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

        public override string GetItem(IndexPath indexPath)
        {
            var group = ItemsLookup.ElementAt(indexPath.SectionIndex);
            // A null ItemIndex falls back to the first string in the section.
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

            viewHolder.txtItemName.Text = item;

            // Both branches restyle the row because a recycled holder may still show the previous
            // row's selected look.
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
                // A position of -1 or one at or beyond ItemCount finds no match, which leaves
                // selectedIndex and SelectedName unchanged.
                for (int index = 0; index < ItemCount; index++)
                {

                    if (viewHolder.AdapterPosition == index)
                    {
                        selectedIndex = index;
                            viewHolder.txtItemName.SetCompoundDrawablesWithIntrinsicBounds(0, 0, Resource.Drawable.ic_selected_speciality, 0);

                        SelectedName = viewHolder.txtItemName.Text;
                        viewHolder.relative.SetBackgroundResource(Resource.Color.baby_blue);
                        break;
                    }
                }
                // Every row rebinds against the new selectedIndex. For example, after a tap at
                // position 4, the row that was highlighted at position 1 goes back to the plain
                // icon and a transparent background.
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

            // Under the default grouping every header shows the empty string.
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
                // Subscribed once, when the holder is created. A click runs the action that the
                // most recent bind assigned.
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
