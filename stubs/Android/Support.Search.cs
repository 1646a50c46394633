// Stand-in for the support-library views the search screens use: BottomNavigationView (its items read from
// the menu resource named by app:menu, each item a view with the menu item's id, so the device taps it by
// that id), NestedScrollView and SwitchCompat.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Stubs;

namespace Android.Views
{
    public partial interface IMenuItem
    {
        int ItemId { get; }
        bool IsChecked { get; }
    }
}

namespace Android.Support.Design.Widget
{
    public partial class BottomNavigationView : Android.Widget.FrameLayout
    {
        public BottomNavigationView(Context context) : base(context) { }
        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context) { }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        /// <summary>Reads Resources/menu/NAME.xml (app:menu="@menu/NAME") into one item view per &lt;item&gt;; the first is checked.</summary>
        public override void Apply(System.Collections.Generic.Dictionary<string, string> a)
        {
            base.Apply(a);
            var menu = new Internal.BottomNavigationMenuView(Context);
            AddView(menu);
            if (!a.TryGetValue("menu", out var name)) return;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var file = Path.Combine(Host.AppFolder, "Resources", "menu", name.Replace("@menu/", "") + ".xml");
            foreach (var item in XDocument.Load(file).Root.Elements("item"))
            {
                var id = (string)item.Attribute(android + "id");
                var data = new Internal.MenuItem(Host.ResourceId("Id", id.Substring(id.IndexOf('/') + 1)), Host.Text((string)item.Attribute(android + "title")));
                var view = new Internal.BottomNavigationItemView(Context, data) { Id = data.ItemId };
                view.Click += (s, e) => Select(data);
                menu.AddView(view);
            }
            if (menu.ChildCount > 0) ((Internal.BottomNavigationItemView)menu.GetChildAt(0)).SetChecked(true);
        }

        /// <summary>A tap on an item: it becomes the checked one and the listeners hear of it.</summary>
        void Select(IMenuItem item)
        {
            var menu = (Internal.BottomNavigationMenuView)GetChildAt(0);
            // The tapped item is checked before the listeners run, and Handled is never read
            // afterwards, so a listener cannot stop the selection moving. This differs from the
            // library, where an item shows as selected only if the listener reports it handled.
            for (int i = 0; i < menu.ChildCount; i++) { var v = (Internal.BottomNavigationItemView)menu.GetChildAt(i); v.SetChecked(v.ItemData == item); }
            NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(true, item));
        }

        public partial class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }
}

namespace Android.Support.Design.Internal
{
    public partial class BottomNavigationMenuView : Android.Widget.FrameLayout
    {
        public BottomNavigationMenuView(Context context) : base(context) { }
    }

    public partial class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int id, string title) { ItemId = id; Title = title; }
        public int ItemId { get; }
        public string Title { get; }
        public bool IsChecked { get; internal set; }
    }

    public partial class BottomNavigationItemView : Android.Widget.FrameLayout
    {
        public BottomNavigationItemView(Context context, MenuItem data) : base(context) { ItemData = data; }
        public MenuItem ItemData { get; }
        public bool Shifting { get; private set; }
        public void SetShifting(bool shifting) => Shifting = shifting;
        public void SetChecked(bool isChecked) => ItemData.IsChecked = isChecked;
        public override string Describe() => ("\"" + ItemData.Title + "\"" + (ItemData.IsChecked ? " [checked]" : "") + " " + base.Describe()).Trim();
    }
}

namespace Android.Support.V4.Widget
{
    public partial class NestedScrollView : Android.Widget.FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        /// <summary>
        /// This stub is only a frame: it never scrolls, and it does not pass attrs to the base. The
        /// library view scrolls its child and reads its attributes.
        /// </summary>
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context) { }
    }
}

namespace Android.Support.V7.Widget
{
    public partial class SwitchCompat : Android.Widget.CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context) { }
    }
}
