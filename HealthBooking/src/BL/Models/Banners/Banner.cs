/*
 * Holds a banner's display text in two forms, a plain field and an EN field for each of title,
 * subtitle and text, plus an image path and an activation flag.
 */
namespace HealthBooking.BL.Models.Banners
{
    public class Banner
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string TitleEN { get; set; }
        public string Subtitle { get; set; }
        public string SubtitleEN { get; set; }
        public string Text { get; set; }
        public string TextEN { get; set; }
        public string ImagePath { get; set; }
        /// <summary>
        /// Activated is stored as passed; nothing here filters banners by it.
        /// </summary>
        public bool Activated { get; set; }

        public Banner(string id, string title, string titleEN, string subtitle, string subtitleEN, string text, string textEN, string imagePath, bool activated)
        {
            Id = id;
            Title = title;
            TitleEN = titleEN;
            Subtitle = subtitle;
            SubtitleEN = subtitleEN;
            Text = text;
            TextEN = textEN;
            ImagePath = imagePath;
            Activated = activated;
        }
    }
}
