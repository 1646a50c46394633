// Stand-in for the list widgets: RecyclerView (Adapter, ViewHolder, LinearLayoutManager), ListView and
// BaseAdapter, ExpandableListView and BaseExpandableListAdapter, ViewPager with PagerAdapter and
// FragmentPagerAdapter. A list asks its adapter for every item (nothing scrolls off screen) on the next
// turn of the main thread after its adapter is set or notifies a change, as a layout pass does, and keeps
// the item views as its children; a list given a new adapter starts without rows (the old adapter's rows are
// not handed to the new one). The device prints each item as "ListItem - #N" (a child of group G: "#G.C") with its views, and
// "pick ID N [CHILD]" taps item N (an expandable list: clicks group N, or taps child CHILD of group N).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Stubs;

namespace Stubs
{
    /// <summary>What the device shows for item N of a list: its index, then the item's views.</summary>
    public partial class ListItem : View
    {
        public readonly string Label;
        public readonly View Item;
        public ListItem(Context context, string label, View item) : base(context) { Label = label; Item = item; }
        public override string Describe() => "#" + Label;
        public override IEnumerable<View> ShownChildren => new[] { Item };
        public override bool PerformClick() => Item.PerformClick();
    }

    /// <summary>A list's layout pass: runs once on the main thread after any number of requests.</summary>
    public partial class LayoutPass
    {
        readonly Action layout;
        bool pending;
        public LayoutPass(Action layout) { this.layout = layout; }
        public void Request() { if (pending) return; pending = true; Host.Post(() => { pending = false; layout(); }); }
    }
}

namespace Android.Support.V7.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        Adapter adapter;
        LayoutManager layoutManager;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        internal readonly LayoutPass Pass;

        public RecyclerView(Context context) : this(context, null) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context) { Pass = new LayoutPass(Layout); }

        public Adapter GetAdapter() => adapter;
        public void SetAdapter(Adapter value) { adapter?.Lists.Remove(this); adapter = value; adapter?.Lists.Add(this); holders.Clear(); RemoveAllViews(); Pass.Request(); }
        public LayoutManager GetLayoutManager() => layoutManager;
        public void SetLayoutManager(LayoutManager layout) { layoutManager = layout; Pass.Request(); }

        /// <summary>Binds every position, reusing the holders of the last pass by view type (as the recycler does).</summary>
        void Layout()
        {
            var old = holders.ToList();
            holders.Clear(); RemoveAllViews();
            if (adapter == null || layoutManager == null) return;
            for (int i = 0; i < adapter.ItemCount; i++)
            {
                int type = adapter.GetItemViewType(i);
                var holder = old.FirstOrDefault(h => h.ItemViewType == type);
                if (holder != null) old.Remove(holder);
                else { holder = adapter.OnCreateViewHolder(this, type); holder.ItemViewType = type; }
                holder.AdapterPosition = i;
                adapter.OnBindViewHolder(holder, i);
                holders.Add(holder);
                AddView(holder.ItemView);
            }
        }

        public override string Describe() => (adapter == null ? "" : "(" + holders.Count + " items) ") + base.Describe();
        public override IEnumerable<View> ShownChildren => holders.Select((h, i) => (View)new ListItem(Context, i.ToString(), h.ItemView));
        public override bool Pick(int position, int child = -1) => position >= 0 && position < holders.Count && holders[position].ItemView.PerformClick();

        public abstract partial class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Lists = new List<RecyclerView>();
            public abstract int ItemCount { get; }
            public virtual int GetItemViewType(int position) => 0;
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public void NotifyDataSetChanged() { foreach (var l in Lists) l.Pass.Request(); }
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
            public int LayoutPosition => AdapterPosition;
            public int ItemViewType { get; internal set; }
        }

        public abstract partial class LayoutManager : Java.Lang.Object { }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;
        public LinearLayoutManager(Context context) { }
        public int Orientation { get; set; } = Vertical;
    }
}

namespace Android.Widget
{
    public abstract partial class BaseAdapter : Java.Lang.Object
    {
        internal readonly List<LayoutPass> Lists = new List<LayoutPass>();
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public void NotifyDataSetChanged() { foreach (var l in Lists) l.Request(); }
    }

    public partial class ListView : ViewGroup
    {
        BaseAdapter adapter;
        internal readonly LayoutPass Pass;
        public ListView(Context context) : this(context, null) { }
        public ListView(Context context, IAttributeSet attrs) : base(context) { Pass = new LayoutPass(Layout); }

        public BaseAdapter Adapter { get => adapter; set { adapter?.Lists.Remove(Pass); adapter = value; adapter?.Lists.Add(Pass); RemoveAllViews(); Pass.Request(); } }
        public int DividerHeight { get; set; }

        /// <summary>Asks for every row, handing back the row's previous view (of the same adapter) as convertView.</summary>
        protected virtual void Layout()
        {
            var old = children.ToList();
            RemoveAllViews();
            for (int i = 0; adapter != null && i < adapter.Count; i++) AddView(adapter.GetView(i, old.ElementAtOrDefault(i), this));
        }

        public override string Describe() => (children.Count > 0 ? "(" + children.Count + " items) " : "") + base.Describe();
        public override IEnumerable<View> ShownChildren => children.Select((v, i) => (View)new ListItem(Context, i.ToString(), v));
        public override bool Pick(int position, int child = -1) => position >= 0 && position < children.Count && children[position].PerformClick();
    }

    public abstract partial class BaseExpandableListAdapter : Java.Lang.Object
    {
        internal readonly List<LayoutPass> Lists = new List<LayoutPass>();
        public abstract int GroupCount { get; }
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool HasStableIds { get; }
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public void NotifyDataSetChanged() { foreach (var l in Lists) l.Request(); }
    }

    /// <summary>Groups, each followed by its children while expanded. The device's "pick ID G" clicks group G
    /// (the group-click listener, then expand or collapse unless it handled the click); "pick ID G C" taps child C.</summary>
    public partial class ExpandableListView : ListView
    {
        BaseExpandableListAdapter adapter;
        IOnGroupClickListener groupClick;
        readonly HashSet<int> expanded = new HashSet<int>();
        readonly List<(View group, List<View> kids)> rows = new List<(View, List<View>)>();

        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void SetAdapter(BaseExpandableListAdapter value) { adapter?.Lists.Remove(Pass); adapter = value; adapter?.Lists.Add(Pass); rows.Clear(); RemoveAllViews(); Pass.Request(); }
        public BaseExpandableListAdapter ExpandableListAdapter => adapter;
        public void SetOnGroupClickListener(IOnGroupClickListener listener) => groupClick = listener;
        public bool IsGroupExpanded(int groupPosition) => expanded.Contains(groupPosition);
        public bool ExpandGroup(int groupPosition) { var r = expanded.Add(groupPosition); Pass.Request(); return r; }
        public bool CollapseGroup(int groupPosition) { var r = expanded.Remove(groupPosition); Pass.Request(); return r; }

        protected override void Layout()
        {
            var old = rows.ToList();
            rows.Clear(); RemoveAllViews();
            for (int g = 0; adapter != null && g < adapter.GroupCount; g++)
            {
                var prev = old.ElementAtOrDefault(g);
                var group = adapter.GetGroupView(g, IsGroupExpanded(g), prev.group, this);
                var kids = new List<View>();
                int n = IsGroupExpanded(g) ? adapter.GetChildrenCount(g) : 0;
                for (int c = 0; c < n; c++) kids.Add(adapter.GetChildView(g, c, c == n - 1, prev.kids?.ElementAtOrDefault(c), this));
                rows.Add((group, kids));
                AddView(group); foreach (var k in kids) AddView(k);
            }
        }

        public override string Describe() => (rows.Count > 0 ? "(" + rows.Count + " groups) " : "") + (Enabled ? "" : "[disabled]");
        public override IEnumerable<View> ShownChildren => rows.SelectMany((r, g) => new[] { (View)new ListItem(Context, g.ToString(), r.group) }
            .Concat(r.kids.Select((k, c) => (View)new ListItem(Context, g + "." + c, k))));

        public override bool Pick(int position, int child = -1)
        {
            if (position < 0 || position >= rows.Count) return false;
            if (child >= 0) return child < rows[position].kids.Count && rows[position].kids[child].PerformClick();
            if (groupClick?.OnGroupClick(this, rows[position].group, position, adapter.GetGroupId(position)) == true) return true;
            if (!expanded.Remove(position)) expanded.Add(position);
            Pass.Request();
            return true;
        }

        public partial interface IOnGroupClickListener
        {
            bool OnGroupClick(ExpandableListView parent, View clickedView, int groupPosition, long id);
        }
    }
}

namespace Android.Support.V4.View
{
    /// <summary>Shows the adapter's current page; the device's "pick ID N" turns to page N.</summary>
    public partial class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int current;
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context) { }

        public virtual PagerAdapter Adapter { get => adapter; set { adapter = value; current = 0; ShowPage(); } }
        public int CurrentItem { get => current; set { current = value; ShowPage(); } }
        void ShowPage() { RemoveAllViews(); var page = adapter != null && current < adapter.Count ? adapter.PageView(this, current) : null; if (page != null) AddView(page); }

        public override string Describe() => (adapter == null ? "" : "page " + current + " of " + adapter.Count + " ") + base.Describe();
        public override bool Pick(int position, int child = -1) { if (adapter == null || position < 0 || position >= adapter.Count) return false; CurrentItem = position; return true; }
    }

    public abstract partial class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        internal virtual global::Android.Views.View PageView(ViewGroup container, int position) => null;
    }
}

namespace Android.Support.V4.App
{
    /// <summary>Keeps each page's fragment once made, so GetItem is asked once per page.</summary>
    public abstract partial class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly Dictionary<int, Fragment> made = new Dictionary<int, Fragment>();
        public FragmentPagerAdapter(FragmentManager fm) { }
        public abstract Fragment GetItem(int position);
        internal override global::Android.Views.View PageView(ViewGroup container, int position)
        {
            if (!made.TryGetValue(position, out var f))
            {
                made[position] = f = GetItem(position);
                f.OnCreate(null);
                f.View = f.OnCreateView(new LayoutInflater(container.Context), container, null);
            }
            return f.View;
        }
    }
}
