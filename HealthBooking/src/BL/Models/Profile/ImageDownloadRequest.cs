/*
 * Wraps the user ID whose image is to be downloaded.
 */
namespace HealthBooking.BL.Models.Profile
{
    public class ImageDownloadRequest
    {
        public string UserId { get; set; }

        public ImageDownloadRequest(string userId)
        {
            UserId = userId;
        }
    }
}
