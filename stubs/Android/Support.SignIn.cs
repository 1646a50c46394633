// Stand-in for Android.Support.V7.Widget.AppCompatImageView, the base of the app's CircularImageView: an image view.
using Android.Content;
using Android.Util;

namespace Android.Support.V7.Widget
{
    public partial class AppCompatImageView : Android.Widget.ImageView
    {
        public AppCompatImageView(Context context) : base(context) { }
        public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
}
