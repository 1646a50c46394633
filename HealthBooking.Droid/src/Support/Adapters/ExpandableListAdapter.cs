/*
 * Shows alerts grouped under headings in an expandable list, one group per key of the dictionary
 * given to the constructor. The keys are copied once into headers in the dictionary's enumeration
 * order. Every group position is resolved through that array to a key, and then to that key's list
 * of AlertData. Group rows show the heading, an icon picked by position and a badge with the alert
 * count, and the count also sets the arrow and the colours. Child rows show one alert, and their
 * Read more button opens WarningActivity with it.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using HealthBooking.Droid.Models;
using HealthBooking.Droid.Sections.Warning;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace HealthBooking.Droid.Support.Adapters
{
    public class ExpandableListAdapter : BaseExpandableListAdapter
    {
        private FragmentActivity context;
        /// <summary>
        /// headers is built from this dictionary only once, so GroupCount and headers agree only
        /// while the key set stays as it was at construction.
        /// </summary>
        private Dictionary<string, List<AlertData>> listData;
        private string[] headers;

        public ExpandableListAdapter(FragmentActivity context, Dictionary<string, List<AlertData>> listData)
        {
            this.context = context;
            this.listData = listData;
            // headers turns a group position into a key: position 2 becomes the third key the
            // dictionary enumerated.
            headers = new string[listData.Count];
            int index = 0;
            foreach (var item in listData)
            {
                headers[index] = item.Key;
                index++;
            }
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            // Returns the child position itself rather than the AlertData, because GetChildView
            // reads the alert from listData directly.
            return childPosition;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            var convertedView = convertView;
            ChildViewHolder holder;

            // The holder, and with it the click hookup, is created only when a view is first
            // inflated. Later binds take it from the Tag.
            if (convertedView == null)
            {
                LayoutInflater inflater = LayoutInflater.From(parent.Context);
                convertedView = inflater.Inflate(Resource.Layout.list_item_warning, null);
                convertedView.Tag = new ChildViewHolder(convertedView, OnWarningClick);
            }
            holder = (ChildViewHolder)convertedView.Tag;
            var item = listData[headers[groupPosition]][childPosition];
            // An empty level or advice falls back to fixed English text.
            holder.TxtAlertLevel.Text = string.IsNullOrEmpty(item.Level) ? "Alert Level 2" : item.Level;
            holder.TxtAlertAdvice.Text = string.IsNullOrEmpty(item.Advice) ? "Practice Enhanced Precautions" : item.Advice;

            holder.ViewSeparator.SetBackgroundColor(item.Color);
            holder.TxtAlertTitle.Text = item.Title.ToUpper();
            holder.TxtAlertDate.Text = item.Date;
            // The click handler was attached only once, so updating Data on every bind is what
            // makes Read more open the alert this recycled row now shows.
            holder.Data = item;

            return convertedView;
        }

        private void OnWarningClick(AlertData item)
        {
            Intent intent = new Intent(context, typeof(WarningActivity));
            // The alert is passed to WarningActivity as JSON under the "AlertData" extra.
            intent.PutExtra("AlertData", JsonConvert.SerializeObject(item));
            context.StartActivity(intent);
        }

        /// <summary>
        /// Caches a child row's views and its bound alert. It derives from Java.Lang.Object so that
        /// it can be stored in View.Tag.
        /// </summary>
        private class ChildViewHolder : Java.Lang.Object
        {
            public AlertData Data { get; set; }
            public TextView TxtAlertLevel { get; set; }
            public TextView TxtAlertAdvice { get; set; }
            public TextView TxtAlertTitle { get; set; }
            public TextView TxtAlertDate { get; set; }
            public View ViewSeparator { get; set; }

            private Action<AlertData> onClick;
            public ChildViewHolder(View view, Action<AlertData> onClick)
            {
                this.onClick = onClick;
                var btnReadMore = (Button)view.FindViewById(Resource.Id.btnReadMore);
                TxtAlertLevel = (TextView)view.FindViewById(Resource.Id.txtAlertLevel);
                TxtAlertAdvice = (TextView)view.FindViewById(Resource.Id.txtAlertAdvice);
                TxtAlertTitle = (TextView)view.FindViewById(Resource.Id.txtAlertTitle);
                TxtAlertDate = (TextView)view.FindViewById(Resource.Id.txtAlertDate);
                ViewSeparator = view.FindViewById(Resource.Id.viewLineSeparator);
                // The handler is subscribed once per inflated view, here in the constructor, so
                // rebinding never adds another.
                btnReadMore.Click += BtnReadMore_Click;
            }

            private void BtnReadMore_Click(object sender, EventArgs e)
            {
                onClick.Invoke(Data);
            }
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // Like GetWarningCount, this resolves the group through headers and returns the size
            // of its list.
            return listData[headers[groupPosition]].Count;
        }
        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return headers[groupPosition];
        }

        public override int GroupCount
        {
            get
            {
                return listData.Count;
            }
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            string header = (string)GetGroup(groupPosition);
            View convertedView = convertView;
            GroupViewHolder holder;

            if (convertedView == null)
            {
                LayoutInflater inflater = LayoutInflater.From(parent.Context);
                convertedView = inflater.Inflate(Resource.Layout.list_group_warning, null);
                ImageView imgWarningIcon = convertedView.FindViewById<ImageView>(Resource.Id.imgWarningIcon);
                ImageView imgArrowIcon = convertedView.FindViewById<ImageView>(Resource.Id.imgArrowIcon);
                TextView txtWarningGroup = convertedView.FindViewById<TextView>(Resource.Id.txtWarningGroup);
                TextView txtBadgeCount = convertedView.FindViewById<TextView>(Resource.Id.txtBadgeCount);
                convertedView.Tag = new GroupViewHolder
                {
                    ImgArrowIcon = imgArrowIcon,
                    ImgWarningIcon = imgWarningIcon,
                    TxtWarningGroup = txtWarningGroup,
                    TxtBadgeCount = txtBadgeCount
                };
            }
            holder = (GroupViewHolder)convertedView.Tag;
            holder.TxtWarningGroup.Text = header;
            holder.ImgWarningIcon.SetImageResource(GetWarningImageResource(groupPosition));

            int warningCount = GetWarningCount(groupPosition);
            // With no alerts the arrow is hidden; otherwise it points up when the group is
            // expanded and down when it is collapsed.
            if (warningCount == 0)
            {
                holder.ImgArrowIcon.Visibility = ViewStates.Gone;
            }
            else
            {
                holder.ImgArrowIcon.Visibility = ViewStates.Visible;
                holder.ImgArrowIcon.SetImageResource(isExpanded ? Resource.Drawable.ic_arrow_top : Resource.Drawable.ic_arrow_down);
            }

            // Zero alerts give a green badge with white digits, and any alerts give a blue badge
            // with digits in a fixed RGB colour. The heading text is white either way.
            if (warningCount == 0)
            {
                holder.TxtBadgeCount.SetBackgroundResource(Resource.Drawable.ic_circle_status_green);
                holder.TxtBadgeCount.SetTextColor(Color.White);
                holder.TxtWarningGroup.SetTextColor(ColorStateList.ValueOf(Color.White));
            }
            else
            {
                holder.TxtBadgeCount.SetBackgroundResource(Resource.Drawable.ic_circle_status_blue);
                holder.TxtBadgeCount.SetTextColor(ColorStateList.ValueOf(Color.Rgb(19, 151, 163)));
                holder.TxtWarningGroup.SetTextColor(ColorStateList.ValueOf(Color.White));
            }
            holder.TxtBadgeCount.Text = warningCount.ToString();

            return convertedView;
        }

        public int GetWarningCount(int groupPosition)
        {
            return listData[headers[groupPosition]].Count;
        }

        private int GetWarningImageResource(int groupPosition)
        {
            // Icons are tied to group position, not to heading text, so they depend on the
            // dictionary's key order. Positions 0 to 4 each have their own icon, and any later
            // group gets the alert icon.
            if (groupPosition == 0)
            {
                return Resource.Drawable.ic_warning_origin;
            }
            else if (groupPosition == 1)
            {
                return Resource.Drawable.ic_warning_alert;
            }
            else if (groupPosition == 2)
            {
                return Resource.Drawable.ic_warning_advice;
            }
            else if (groupPosition == 3)
            {
                return Resource.Drawable.ic_warning_pandemic;
            }
            else if (groupPosition == 4)
            {
                return Resource.Drawable.ic_warning_spain;
            }

            return Resource.Drawable.ic_warning_alert;
        }

        private class GroupViewHolder : Java.Lang.Object
        {
            public ImageView ImgWarningIcon { get; set; }
            public ImageView ImgArrowIcon { get; set; }
            public TextView TxtWarningGroup { get; set; }
            public TextView TxtBadgeCount { get; set; }
        }

        public override bool HasStableIds
        {
            get
            {
                // Ids are plain positions, so they are declared unstable.
                return false;
            }
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            // A child counts as selectable only in a group that holds at least one alert.
            return GetWarningCount(groupPosition) > 0;
        }
    }
}
