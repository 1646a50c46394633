/*
 * A ViewPager that keeps a ViewPagerAdapter passed to StoreAdapter and sets it as its adapter each
 * time the view is attached to a window. The override only adds a getter, so the assignment uses
 * the base setter.
 */
using Android.Content;
using Android.Support.V4.View;
using Android.Util;
using HealthBooking.Droid.Support.Adapters;

namespace HealthBooking.Droid.Support.UI
{
    public class CustomViewPager : ViewPager
    {
        private ViewPagerAdapter adapter;
        public CustomViewPager(Context context) : base(context) { }
        public CustomViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            if (adapter != null)
            {
                Adapter = adapter;
            }
        }

        public override PagerAdapter Adapter { get => base.Adapter; }
        /// <summary>
        /// Only stores the adapter; it takes effect at the next attach.
        /// </summary>
        public void StoreAdapter(ViewPagerAdapter pagerAdapter) => adapter = pagerAdapter;
    }
}
