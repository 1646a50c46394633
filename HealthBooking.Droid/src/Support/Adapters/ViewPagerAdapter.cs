/*
 * Supplies a fixed list of warning child fragments to a view pager by indexing into the list given
 * at construction.
 */
using Android.Support.V4.App;
using HealthBooking.Droid.Sections.Warning;
using System.Collections.Generic;

namespace HealthBooking.Droid.Support.Adapters
{
    public class ViewPagerAdapter : FragmentPagerAdapter
    {
        private List<FragmentWarningChild> mFragmentList;
        public ViewPagerAdapter(FragmentManager fm, List<FragmentWarningChild> mFragmentList) : base(fm)
        {
            this.mFragmentList = mFragmentList;
        }

        public override int Count
        {
            get
            {
                return mFragmentList.Count;
            }
        }

        public override Fragment GetItem(int position)
        {
            // Returns the list's own fragment instance for the position, which must be below
            // Count.
            return mFragmentList[position];
        }
    }
}
