namespace HealthBooking.Droid.Models
{
    /// <summary>
    /// One range filter of the search: its bounds, its default range and the range the user chose.
    /// </summary>
    public class FilterData
    {
        public string Title { get; set; }
        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public int DefaultLowerValue { get; set; }
        public int DefaultUpperValue { get; set; }
        public int CurrentLowerValue { get; set; }
        public int CurrentUpperValue { get; set; }
        public string Format { get; set; }

        public FilterData(string title, int minValue, int maxValue, int defaultLowerValue, int defaultUpperValue, int currentLowerValue, int currentUpperValue, string format)
        {
            Title = title;
            MinValue = minValue;
            MaxValue = maxValue;
            DefaultLowerValue = defaultLowerValue;
            DefaultUpperValue = defaultUpperValue;
            CurrentLowerValue = currentLowerValue;
            CurrentUpperValue = currentUpperValue;
            Format = format;
        }

        /// <summary>
        /// The chosen range goes back to the default range.
        /// </summary>
        public void Reset()
        {
            CurrentLowerValue = DefaultLowerValue;
            CurrentUpperValue = DefaultUpperValue;
        }
    }
}
