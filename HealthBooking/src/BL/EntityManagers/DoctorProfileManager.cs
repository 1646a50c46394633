/*
 * Sends doctor experience and comment requests through a new DoctorBroker on each call and reports
 * the outcome through the given handler. A matching response code passes the full response to the
 * success delegate. Any other code becomes a RequestError tagged DoctorProfile that carries the
 * server's code and message. A RequestError raised during the call is forwarded unchanged, and the
 * class keeps no state between calls.
 */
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

                // Only the experience code counts; for example, a reply carrying the comments
                // success code is still reported as an error.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.DOCTOR_GET_EXPERIENCE_SUCCESS)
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

                // The comment list is not inspected, so an empty list that arrives with the
                // success code still reaches the success delegate.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.DOCTOR_GET_COMMENTS_SUCCESS)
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

        /// <summary>
        /// Nothing is stored locally after a comment is added; the server's response, handed to the
        /// handler, is the only result.
        /// </summary>
        public static async void AddComment(AddCommentRequest requestModel, DAL.RequestHandler<DAL.Models.Doctor.AddCommentResponse> requestHandler)
        {
            try
            {
                var result = await new DoctorBroker().AddComment(requestModel);

                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.DOCTOR_ADD_COMMENT_SUCCESS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.DoctorProfile, result.ResponseCode, result.ResponseMessage));
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                // As in the other methods here, exceptions other than RequestError are not caught
                // and never reach the handler.
                requestHandler.ExecuteErrorDelegate(requestError);
            }

        }

    }
}
