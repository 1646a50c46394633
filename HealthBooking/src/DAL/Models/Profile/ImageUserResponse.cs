/*
 * Carries the result of an image upload: a code, a message and the stored path, returned by
 * UserBroker.UploadUserPhoto.
 */
using Newtonsoft.Json;

namespace HealthBooking.DAL.Models.Profile
{
    public class ImageUserResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string ImagePath { get; set; }

        /// <summary>
        /// Newtonsoft fills the object through this constructor, matching JSON fields to parameter
        /// names.
        /// </summary>
        [JsonConstructor]
        public ImageUserResponse(int responseCode,
                                 string responseMessage,
                                 string imagePath
            )
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            ImagePath = imagePath;
        }
    }
}
