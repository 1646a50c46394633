using System;
using Android.Content;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace HealthBooking.Droid.Support.Utils
{
	public class TouchableMapFragment : SupportMapFragment
	{
		public event EventHandler TouchDown;
		public event EventHandler TouchUp;

		/// <summary>
		/// Puts a transparent full-size overlay on top of the map view so touches can be observed
		/// before the map handles them.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View view = base.OnCreateView(inflater, container, savedInstanceState);

			//create a FrameLayout programmatically to server as a wrapper
			TouchableWrapper frameLayout = new TouchableWrapper(Activity);
			frameLayout.SetBackgroundResource(ContextCompat.GetColor(Context, Android.Resource.Color.Transparent));
			((ViewGroup)view).AddView(frameLayout,
				new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent,
									   ViewGroup.LayoutParams.MatchParent));
			frameLayout.TouchUp = () =>
			{
				TouchUp?.Invoke(this, EventArgs.Empty);
			};

			frameLayout.TouchDown = () =>
			{
				TouchDown?.Invoke(this, EventArgs.Empty);
			};

			return view;
		}

		class TouchableWrapper : FrameLayout
		{
			//Make custom callbacks (Actions) for touch events
			public Action TouchDown, TouchUp;
			//since we inherit from ViewGroup, these constructors are required
			//otherwise a Runtime error will occur upon launch
			protected TouchableWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
			{

			}

			public TouchableWrapper(Context context) : this(context, (IAttributeSet)null)
			{
			}

			public TouchableWrapper(Context context, IAttributeSet attrs) : this(context, attrs, 0)
			{
			}

			public TouchableWrapper(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
			{
			}

			/// <summary>
			/// Only watches the touch; it always passes the event on to the base dispatch, so map
			/// gestures keep working.
			/// </summary>
			public override bool DispatchTouchEvent(MotionEvent e)
			{
				switch (e.Action)
				{
					case MotionEventActions.Down:
						{
							//when user touches the wrapper, notify our activity...
							TouchDown?.Invoke();
						}
						break;
					case MotionEventActions.Up:
					// Cancel is treated like Up so listeners always get a closing TouchUp, even
					// when a parent takes over the gesture.
					case MotionEventActions.Cancel:
						{
							//and when user stops touching the wrapper, notify activity as well
							TouchUp?.Invoke();
						}
						break;
				}
				return base.DispatchTouchEvent(e);
			}
		}
	}
}
