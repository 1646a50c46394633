/*
 * Holds one comment to show: author name, photo URI, text and a float rating, each copied
 * unchanged by the constructor from its same-named argument.
 */
namespace HealthBooking.Utilities.Models
{
    public class CommentData
    {
        public string UserName { get; set; }
        public string UserPhotoURI { get; set; }
        public string Comment { get; set; }
        public float Rating { get; set; }

        public CommentData(string UserName, string UserPhotoURI, string Comment, float Rating)
        {
            this.UserName = UserName;
            this.UserPhotoURI = UserPhotoURI;
            this.Comment = Comment;
            this.Rating = Rating;
        }
    }
}
