/*
 * Carries a downloaded profile image: a code, a message and the image bytes, returned by
 * UserBroker.DownloadUserPhoto.
 */
using Newtonsoft.Json;

namespace HealthBooking.DAL.Models.Profile
{
    public class ImageDownloadResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        /// <summary>
        /// Newtonsoft reads a byte array from a base64 JSON string.
        /// </summary>
        public byte[] Image { get; set; }

        [JsonConstructor]
        public ImageDownloadResponse(int responseCode,
                                     string responseMessage,
                                     byte[] image)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            Image = image;
        }
    }
}
