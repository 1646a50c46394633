/*
 * Shows service options as checkbox rows in an expandable list and flips a service's Active flag
 * when its row is tapped. All children are read from the list stored under the single header key.
 * AvailableServices exposes that same list, so toggles made here are visible through it. After
 * each toggle the row's drawable is updated, FindSeviceActivity.LoadAvailableServices is called
 * and the list is refreshed.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using HealthBooking.BL.Models.Generic;
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Sections.FindService;
using Xamarin.Essentials;

namespace HealthBooking.Droid.Support.Adapters
{
    public class ExpandableServiceListAdapter : BaseExpandableListAdapter
    {
        private Android.App.Activity context;
        private Dictionary<string, List<ServiceData>> services;
        /// <summary>
        /// The key whose list backs every child row, whatever the group position.
        /// </summary>
        private string header;

        /// <summary>
        /// Returns the stored list itself, so its Active flags reflect the user's toggles.
        /// </summary>
        public List<ServiceData> AvailableServices => services[header];

        public ExpandableServiceListAdapter(Android.App.Activity context, string header, Dictionary<string, List<ServiceData>> services)
        {
            this.context = context;
            this.services = services;
            this.header = header;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            // Returns the index rather than the ServiceData, because rows read services[header]
            // directly.
            return childPosition;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        class ViewHolderItem : Java.Lang.Object
        {
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // The click handler is set only when a view is inflated. It keeps this view's
                // optionText and reads the row's child position from the view's tag.
                convertView = context.LayoutInflater.Inflate(Resource.Layout.list_child_checkbox, null);

                var optionText = (TextView)convertView.FindViewById(Resource.Id.ItemName);

                convertView.Click += (object sender, EventArgs e) =>
                {
                    // The position is read from the Tag at tap time because this handler stays on
                    // the view across later bindings.
                    var position = (int)((View)sender).Tag;
                    // The flag is flipped in the shared list in place, so AvailableServices
                    // reflects it immediately.
                    services[header][position].Active = !services[header][position].Active;
                    optionText.SetCompoundDrawablesWithIntrinsicBounds(0, 0,
                                           services[header][position].Active ? Resource.Drawable.ic_checkbox_checked
                                           : Resource.Drawable.ic_checkbox_unchecked, 0);
                    ((FindSeviceActivity)context)?.LoadAvailableServices();
                    // Rebinds the visible rows from the updated flags.
                    NotifyDataSetChanged();
                };
            }

            // The text, the checkbox drawable and the tag are set on every bind, so a recycled
            // view shows and toggles the child it is bound to.
            var itemText = (TextView)convertView.FindViewById(Resource.Id.ItemName);
            itemText.Text = services[header][childPosition].Name;
            itemText.SetCompoundDrawablesWithIntrinsicBounds(0, 0,
                                                             services[header][childPosition].Active ? Resource.Drawable.ic_checkbox_checked
                                                             : Resource.Drawable.ic_checkbox_unchecked, 0);
            convertView.Tag = childPosition;
            return convertView;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // Every group reports the size of the header list; groupPosition is not used.
            return services[header].Count;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return header;
        }

        /// <summary>
        /// The group count is the number of dictionary keys, while each group's children come only
        /// from the header key.
        /// </summary>
        public override int GroupCount => services.Count;

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            convertView = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.list_group_availability_services, null);
            ImageView imgArrow = (ImageView)convertView.FindViewById(Resource.Id.imgArrowIcon);
            // Only the arrow is bound; the rest of the group layout is left as it was inflated.
            imgArrow.SetImageResource(!isExpanded ? Resource.Drawable.ic_arrow_down : Resource.Drawable.ic_arrow_top);
            return convertView;
        }

        public override bool HasStableIds => false;
        public override bool IsChildSelectable(int groupPosition, int childPosition) => true;
    }
}
