namespace HealthBooking.BL
{
    /// <summary>
    /// Interface implemented by native platforms - used to abstract the profile photo storing and retrieval process.
    /// </summary>
    public interface IProfilePhotoNativeHelper
    {
        /// <summary>
        /// Stores the photo on the device and returns the file path the profile keeps.
        /// </summary>
        string StoreProfilePicture(byte[] photo);
    }
}
