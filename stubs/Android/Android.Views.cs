// Stand-in for Android.Views: View (state and events, no drawing), ViewGroup (children), LayoutInflater
// (reads the app's layout XML through Stubs.Host.Inflate), ViewStates and SoftInput.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Stubs;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum SoftInput { StateUnspecified = 0, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48 }

    public partial class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }

        public Context Context { get; }
        public virtual int Id { get; set; } = -1;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Selected { get; set; }
        public bool Clickable { get; set; } = true;
        public float Alpha { get; set; } = 1;
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public ViewGroup ParentView { get; internal set; }
        public IViewParent Parent => ParentView;
        public Android.Content.Res.Resources Resources => Context.Resources;
        /// <summary>The layout tag and attributes it was inflated from (null for views made in code).</summary>
        public string TagName;
        public Dictionary<string, string> Attributes;

        public event EventHandler Click;
        IOnClickListener clickListener;
        public void SetOnClickListener(IOnClickListener listener) => clickListener = listener;
        public bool HasClickHandler => Click != null || clickListener != null;

        /// <summary>A tap: raises Click (and the click listener) if the view is enabled.</summary>
        public virtual bool PerformClick()
        {
            if (!Enabled) return false;
            Click?.Invoke(this, EventArgs.Empty);
            clickListener?.OnClick(this);
            return Click != null || clickListener != null;
        }

        public virtual View FindViewById(int id) => id == Id ? this : null;
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>Applies layout attributes (android:id, visibility, enabled, ...); subclasses add theirs.</summary>
        public virtual void Apply(Dictionary<string, string> a)
        {
            if (a.TryGetValue("id", out var id)) Id = Host.ResourceId("Id", id.Substring(id.IndexOf('/') + 1));
            if (a.TryGetValue("visibility", out var v)) Visibility = v == "gone" ? ViewStates.Gone : v == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (a.TryGetValue("enabled", out var e)) Enabled = e != "false";
        }
        protected internal virtual void OnFinishInflate() { }

        /// <summary>What the device prints after the type and id: text, hint, state. Empty when nothing.</summary>
        public virtual string Describe() => Enabled ? "" : "[disabled]";
        /// <summary>The children the device shows (a closed drawer hides its drawer).</summary>
        public virtual IEnumerable<View> ShownChildren => Enumerable.Empty<View>();
        /// <summary>The device's "pick ID N [CHILD]": lists, spinners and pagers choose item N; a plain group taps its Nth shown child.</summary>
        public virtual bool Pick(int position, int child = -1) => ShownChildren.Where(c => c.Visibility == ViewStates.Visible).ElementAtOrDefault(position)?.PerformClick() ?? false;

        public partial interface IOnClickListener { void OnClick(View v); }
    }

    public partial interface IViewParent { }

    public partial class ViewGroup : View, IViewParent
    {
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context) { }

        protected readonly List<View> children = new List<View>();
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            child.ParentView?.RemoveView(child);
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            child.ParentView = this;
            child.LayoutParameters ??= GenerateDefaultLayoutParams();
        }
        /// <summary>The layout parameters a child gets from this group when it has none (as addView does).</summary>
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public void AddView(View child, LayoutParams @params) { child.LayoutParameters = @params; AddView(child); }
        public virtual void RemoveView(View child) { if (children.Remove(child)) child.ParentView = null; }
        public virtual void RemoveAllViews() { foreach (var c in children) c.ParentView = null; children.Clear(); }
        public override View FindViewById(int id) => base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
        public override IEnumerable<View> ShownChildren => children;

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, WrapContent = -2, FillParent = -1;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public partial class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Host.Inflate(context, resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Host.Inflate(context, resource, root, attachToRoot);
    }
}
