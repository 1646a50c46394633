using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;

namespace HealthBooking.Droid.Models
{
    /// <summary>
    /// One travel-safety alert as the alert lists and the warning screen show it.
    /// </summary>
    public class AlertData
    {
        public string Level { get; set; }
        public string Advice { get; set; }
        public string Title { get; set; }
        public string Date { get; set; }
        public string Details { get; set; }
        public Color Color { get; set; }

        public AlertData(string level, string advice, string title, string date, string details, Color color)
        {
            Level = level;
            Advice = advice;
            Title = title;
            Date = date;
            Details = details;
            Color = color;
        }

        /// <summary>
        /// Green up to level 1, yellow at 2, orange at 3, red from 4.
        /// </summary>
        public static Color ExtractColorFromAlert(Context context, int level)
        {
            if (level <= 1)
                return new Color(76, 175, 80);
            if (level == 2)
                return new Color(255, 193, 7);
            if (level == 3)
                return new Color(255, 152, 0);
            return new Color(244, 67, 54);
        }

        /// <summary>
        /// A level given as text ("Level 3: Reconsider Travel") takes the colour of its number.
        /// </summary>
        public static Color ExtractColorFromAlert(Context context, string level)
        {
            var number = Regex.Match(level ?? string.Empty, @"\d+");
            return ExtractColorFromAlert(context, number.Success ? int.Parse(number.Value) : 0);
        }
    }
}
