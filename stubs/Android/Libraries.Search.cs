// Stand-in for the Android libraries the search screens call: Xamarin.RangeSlider's range slider (the device's
// "range ID LOW HIGH" drags its thumbs), ProlificInteractive's MaterialCalendarView (the device's "date Y M D"
// taps a day: it is selected, or unselected if it was), FFImageLoading.Views, and forward
// geocoding (Xamarin.Essentials.Geocoding, Geocoder.GetFromLocationName) against the places table (Host.Places):
// the first comma-separated part of the text that names a place, in order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Util;
using Stubs;

namespace Xamarin.RangeSlider.Common
{
    public enum Thumb { None = 0, Lower = 1, Upper = 2 }
}

namespace Xamarin.RangeSlider
{
    using Xamarin.RangeSlider.Common;

    public partial class RangeSliderControl : Android.Views.View
    {
        public RangeSliderControl(Context context) : base(context) { }
        public RangeSliderControl(Context context, IAttributeSet attrs) : base(context) { }

        float min, max = 100, lower, upper = 100;
        public Func<Thumb, float, string> FormatLabel { get; set; }
        public float StepValue { get; set; }
        public event EventHandler LowerValueChanged, UpperValueChanged;

        public void SetRangeValues(float minValue, float maxValue) { min = minValue; max = maxValue; lower = Math.Clamp(lower, min, max); upper = Math.Clamp(upper, min, max); }
        public void SetSelectedMinValue(float value) => lower = Math.Clamp(value, min, upper);
        public void SetSelectedMaxValue(float value) => upper = Math.Clamp(value, lower, max);
        public float GetSelectedMinValue() => lower;
        public float GetSelectedMaxValue() => upper;

        float Snap(float v) => StepValue > 0 ? min + (float)Math.Round((v - min) / StepValue) * StepValue : v;

        /// <summary>The user drags the thumbs to these values (kept inside the range, on a step); each thumb that moved says so.</summary>
        public void Drag(float low, float high)
        {
            float l = Snap(Math.Clamp(Math.Min(low, high), min, max)), u = Snap(Math.Clamp(Math.Max(low, high), min, max));
            if (l != lower) { lower = l; LowerValueChanged?.Invoke(this, EventArgs.Empty); }
            if (u != upper) { upper = u; UpperValueChanged?.Invoke(this, EventArgs.Empty); }
        }

        string Label(Thumb t, float v) => FormatLabel?.Invoke(t, v) ?? v.ToString(CultureInfo.InvariantCulture);
        public override string Describe() => (Label(Thumb.Lower, lower) + " - " + Label(Thumb.Upper, upper) + " (of " + min + ".." + max + ") " + base.Describe()).Trim();
    }
}

namespace ProlificInteractive.MaterialCalendarViewLib
{
    /// <summary>A day; Month counts from 0 (January), as the library's does.</summary>
    public partial class CalendarDay : Java.Lang.Object
    {
        public CalendarDay(int year, int month, int day) { Year = year; Month = month; Day = day; }
        public int Year { get; }
        public int Month { get; }
        public int Day { get; }
        internal DateTime Date => new DateTime(Year, Month + 1, Day);
    }

    public partial class MaterialCalendarView : Android.Views.View
    {
        public MaterialCalendarView(Context context) : base(context) { }
        public MaterialCalendarView(Context context, IAttributeSet attrs) : base(context) { }

        readonly List<CalendarDay> selected = new List<CalendarDay>();
        /// <summary>The selected days, earliest first.</summary>
        public IList<CalendarDay> SelectedDates => selected.OrderBy(d => d.Date).ToList();
        public void ClearSelection() => selected.Clear();

        /// <summary>The user taps a day: selected, or unselected if it was.</summary>
        public void Tap(DateTime date)
        {
            if (selected.RemoveAll(d => d.Date == date.Date) == 0) selected.Add(new CalendarDay(date.Year, date.Month - 1, date.Day));
        }

        public override string Describe() => ((selected.Count == 0 ? "no day selected" : "selected " + string.Join(", ", SelectedDates.Select(d => d.Date.ToString("yyyy-MM-dd")))) + " " + base.Describe()).Trim();
    }
}

namespace Stubs
{
    public static partial class Host
    {
        /// <summary>The places named by a text ("Lisboa, Portugal"): each comma-separated part, in order, matched to a place's name.</summary>
        public static IEnumerable<Android.Locations.Address> PlacesNamed(string text) =>
            (text ?? "").Split(',').Select(t => t.Trim()).Where(t => t != "")
                .SelectMany(t => Places.Where(p => string.Compare(p.FeatureName, t, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace) == 0)).Distinct();
    }
}

namespace Android.Locations
{
    public partial class Geocoder
    {
        public IList<Address> GetFromLocationName(string locationName, int maxResults) => Host.PlacesNamed(locationName).Take(maxResults).ToList();
    }
}

namespace Xamarin.Essentials
{
    public static partial class Geocoding
    {
        public static Task<IEnumerable<Location>> GetLocationsAsync(string address) =>
            Task.FromResult(Host.PlacesNamed(address).Select(p => new Location(p.Latitude, p.Longitude)).ToList().AsEnumerable());
    }
}

namespace FFImageLoading.Views
{
    /// <summary>FFImageLoading's image view (the app imports its namespace).</summary>
    public partial class ImageViewAsync : Android.Widget.ImageView
    {
        public ImageViewAsync(Context context) : base(context) { }
        public ImageViewAsync(Context context, IAttributeSet attrs) : base(context) { }
    }
}
