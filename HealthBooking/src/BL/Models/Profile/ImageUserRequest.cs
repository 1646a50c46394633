/*
 * Pairs a user ID with raw image bytes that postByteArray sends as a multipart upload.
 */
namespace HealthBooking.BL.Models.Profile
{
    public class ImageUserRequest
    {
        public string UserId { get; set; }

        public byte[] ImageData { get; set; } 

        public ImageUserRequest(string userId, byte[] imageData)
        {
            UserId = userId;
            ImageData = imageData;
        }
    }
}
