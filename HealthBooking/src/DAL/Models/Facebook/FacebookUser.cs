/*
 * Mirrors the JSON shape of a Facebook user profile: email, name, id and a nested picture object.
 * The picture's data holds the image URL, its height and width, and whether it is a silhouette.
 */
using HealthBooking.BL.Models;

namespace HealthBooking.DAL.Models.Facebook
{
    public class FacebookUser
    {
        public string email { get; set; }
        public string name { get; set; }
        public FacebookPicture picture { get; set; }
        public string id { get; set; }
    }

    public class FacebookPicture
    {
        public FacebookPictureData data { get; set; }
    }

    public class FacebookPictureData
    {
        public int height { get; set; }
        public bool is_silhouette { get; set; }
        public string url { get; set; }
        public int width { get; set; }
    }
}
