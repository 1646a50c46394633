/*
 * Sends doctor-related calls: experience, comments, adding a comment, the password-reset email and
 * the profile update go as JSON POSTs through postWithJSON, while the profile photo goes as a
 * multipart upload through postByteArray. Each returns the envelope's data, and any failure
 * surfaces as RequestError tagged BrokerEntity.DoctorProfile.
 */
using System;
using System.Threading.Tasks;
using HealthBooking.BL.Models.Doctor;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models.Doctor;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.DAL.Models.Users;

namespace HealthBooking.DAL.Brokerage
{
    public class DoctorBroker : BaseEntityBroker
    {
        protected override BrokerEntity BrokerEntity => BrokerEntity.DoctorProfile;

        protected override string EntityRelativeUrl => "";

        public async Task<DoctorExperienceResponse> GetExperience(DoctorExperienceRequest model)
        {
            var url = EntityRelativeUrl + "Doctors/GetExperience";

            return await postWithJSON<DoctorExperienceRequest, DoctorExperienceResponse>(url, model);
        }

        public async Task<DoctorCommentsResponse> GetComments(DoctorCommentsRequest model)
        {
            var url = EntityRelativeUrl + "Doctors/GetComments";

            return await postWithJSON<DoctorCommentsRequest, DoctorCommentsResponse>(url, model);
        }

        public async Task<AddCommentResponse> AddComment(AddCommentRequest model)
        {
            var url = EntityRelativeUrl + "Doctors/AddComment";

            return await postWithJSON<AddCommentRequest, AddCommentResponse>(url, model);
        }

        public async Task<ResetPasswordResponse> ResetPassword(ResetPasswordRequest model)
        {
            // The reset-password call targets the DoctorAuthentication route rather than Doctors.
            var url = EntityRelativeUrl + "DoctorAuthentication/SendForgotPasswordEmail";

            return await postWithJSON<ResetPasswordRequest, ResetPasswordResponse>(url, model);
        }

        public async Task<DoctorProfileUpdateResponse> UpdateUserProfile(BL.Models.Profile.DoctorProfileUpdateRequest model)
        {
            var url = EntityRelativeUrl + "Doctors/UpdatePersonalInfo";

            // The BL request is posted as is, so its DateTime Birthday goes out in Json.NET's
            // default date format.
            return await postWithJSON<BL.Models.Profile.DoctorProfileUpdateRequest, DoctorProfileUpdateResponse>(url, model);
        }

        public async Task<ImageUserResponse> UploadDoctorPhoto(BL.Models.Profile.ImageUserRequest model)
        {
            var url = EntityRelativeUrl + "Doctor/UploadProfileImage";

            // Sends model.UserId as a form field and ImageData as a JPEG file part; a null model
            // throws inside the try and returns as UnknownException.
            return await postByteArray<ImageUserResponse>(url, model);
        }
    }
}
