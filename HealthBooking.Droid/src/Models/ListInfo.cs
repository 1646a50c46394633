namespace HealthBooking.Droid.Models
{
    /// <summary>
    /// One entry of a pick list: a language, a specialty, a time.
    /// </summary>
    public class ListInfo
    {
        public string Name { get; set; }

        public bool Selected { get; set; }

        public ListInfo()
        {
        }

        public ListInfo(string name, bool selected)
        {
            Name = name;
            Selected = selected;
        }
    }
}
