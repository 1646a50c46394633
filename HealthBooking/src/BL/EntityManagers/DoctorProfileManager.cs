using System;

using Plugin.Permissions;

using HealthBooking.BL.Models.Profile;
using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Base;
using Newtonsoft.Json;
using HealthBooking.DAL;
using HealthBooking.BL.Models.Doctor;

namespace HealthBooking.BL.EntityManagers
{
    /// <summary>
    /// Reads and adds doctor experience and comments; each call has its own success code.
    /// </summary>
    public class DoctorProfileManager
    {
        public static async void GetExperience(DoctorExperienceRequest requestModel, DAL.RequestHandler<DAL.Models.Doctor.DoctorExperienceResponse> requestHandler)
        {
            try
            {
                var result = await new DoctorBroker().GetExperience(requestModel);

                // Code 85 means experience was returned.
                if (result.ResponseCode != 85)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.DoctorProfile, result.ResponseCode, result.ResponseMessage));
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                requestHandler.ExecuteErrorDelegate(requestError);
            }

        }

        public static async void GetComments(DoctorCommentsRequest requestModel, DAL.RequestHandler<DAL.Models.Doctor.DoctorCommentsResponse> requestHandler)
        {
            try
            {
                var result = await new DoctorBroker().GetComments(requestModel);

                // Code 87 means comments were returned.
                if (result.ResponseCode != 87)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.DoctorProfile, result.ResponseCode, result.ResponseMessage));
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                requestHandler.ExecuteErrorDelegate(requestError);
            }

        }

        public static async void AddComment(AddCommentRequest requestModel, DAL.RequestHandler<DAL.Models.Doctor.AddCommentResponse> requestHandler)
        {
            try
            {
                var result = await new DoctorBroker().AddComment(requestModel);

                // Code 89 means the comment was accepted.
                if (result.ResponseCode != 89)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.DoctorProfile, result.ResponseCode, result.ResponseMessage));
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                requestHandler.ExecuteErrorDelegate(requestError);
            }

        }

    }
}
