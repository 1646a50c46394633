/*
 * Describes one range filter: a title, a format string and integer lower and upper bounds. The
 * constructor does not check that lowerValue is at most upperValue.
 */
namespace HealthBooking.Utilities.Models
{
    public class FilterData
    {
        public string Title { get; set; }
        public string Format { get; set; }
        public int LowerValue { get; set; }
        public int UpperValue { get; set; }

        public FilterData(string title, string format, int lowerValue, int upperValue)
        {
            this.Title = title;
            this.Format = format;
            this.LowerValue = lowerValue;
            this.UpperValue = upperValue;
        }
    }
}
