/*
 * Keeps the signed-in doctor, stored locally through DatabaseEntity<Doctor>, and runs the doctor
 * profile and password requests against DoctorBroker. A single shared instance caches the first
 * stored Doctor record in memory. The static request methods read and save that cached record and
 * report results through RequestHandler delegates. UpdateDoctorProfile first uploads an optional
 * photo and then hands off to the profile info update.
 */
using System;
using System.Threading.Tasks;

using Plugin.Permissions;

using HealthBooking.BL.Models.Users;
using HealthBooking.BL.Models.Profile;
using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models.Users;
using HealthBooking.DAL.Base;
using Newtonsoft.Json;
using HealthBooking.DAL;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.BL.Models.Users.Requests;

namespace HealthBooking.BL.EntityManagers
{
	public sealed class DoctorManager
	{
		/// <summary>
		/// Built once when the class loads; the private constructor keeps this the only instance.
		/// </summary>
		private static readonly DoctorManager instance = new DoctorManager();

		/// <summary>
		/// Cached copy of the first stored Doctor record; null until loaded, and cleared again by
		/// RemoveActiveUser.
		/// </summary>
		private Doctor user;

		/// <summary>
		/// Guards the store reads in HasActiveUser and the delete in RemoveActiveUser.
		/// </summary>
		private object entityAccessLock = new object();

		private DoctorManager()
		{
		}

		public static DoctorManager Instance
		{
			get
			{
				return instance;
			}
		}



		public Doctor ActiveUser
		{
			get
			{
				// Loads lazily on first use; it can still return null when no Doctor record is
				// stored.
				if (user == null)
				{
					ReloadActiveUser();
				}

				return user;
			}
		}



		public bool HasActiveUser
		{
			get
			{

				// Each call queries the store instead of the cached field, so it reflects records
				// saved or deleted elsewhere.
				lock (entityAccessLock)
				{
					DatabaseEntity<Doctor> storedUsersEntity = DatabaseEntity<Doctor>.GetInstance(StorageManager.Instance.DBConnection);

					return (storedUsersEntity.GetListQuery().FirstOrDefault() != null);
				}
			}
        }

        /// <summary>
        /// Replaces the cache with whatever the store holds now, including null when it is empty.
        /// </summary>
        public Doctor ReloadActiveUser()
        {
            DatabaseEntity<Doctor> storedUsersEntity = DatabaseEntity<Doctor>.GetInstance(StorageManager.Instance.DBConnection);

            user = storedUsersEntity.GetListQuery().FirstOrDefault();

            return user;
        }

        public void RemoveActiveUser()
        {
            if (HasActiveUser)
            {
                // Deletes every stored Doctor record, not only the cached one, and then clears the
                // cache so the next ActiveUser read queries the store again.
                lock (entityAccessLock)
                {
                    DatabaseEntity<Doctor> storedUsersEntity = DatabaseEntity<Doctor>.GetInstance(StorageManager.Instance.DBConnection);
                    storedUsersEntity.DeleteRecords();
                    user = null;
                }
            }
        }

        /// <summary>
        /// Requires a loaded active user, since its Id goes into the upload request.
        /// </summary>
        public static async Task UpdateProfilePhoto(byte[] image, IProfilePhotoNativeHelper nativeHelper)
        {
            ImageUserRequest model = new ImageUserRequest(Instance.ActiveUser.Id, image);
            ImageUserResponse response = await new DoctorBroker().UploadDoctorPhoto(model);
            // On a rejected upload, this throws rather than calling a handler, so the caller
            // decides how to report it; nothing is stored locally in that case.
            if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.DOCTOR_UPDATE_IMAGE_SUCCESS)
            {
                throw new DAL.Base.RequestError(BrokerEntity.DoctorProfile, response.ResponseCode, response.ResponseMessage);
            }

            // The image is written through the platform helper only after the server accepts it,
            // and the returned path is saved on the doctor record.
            string filePath = nativeHelper.StoreProfilePicture(image);
            Instance.ActiveUser.SetImage(filePath);

            Instance.ActiveUser.Save();
        }

        public static async void UpdateDoctorProfileInfo(Models.Profile.DoctorProfileUpdateRequest updateModel, DAL.RequestHandler<DAL.Models.Profile.DoctorProfileUpdateResponse> requestHandler)
        {
            try
            {
                var result = await new DoctorBroker().UpdateUserProfile(updateModel);

                // The local profile is updated only after the server accepts the change.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.DOCTOR_UPDATE_SUCCESS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.DoctorProfile, result.ResponseCode, result.ResponseMessage));
                    return;
                }

                // Values come from the server's reply, not from updateModel, so the local record
                // matches what the server stored.
                BL.Models.Doctor.DoctorPersonalInfo doctorPersonalInfo = result.DoctorPersonalInfo;
                Instance.ActiveUser.SetProfileDetails(doctorPersonalInfo.Name, doctorPersonalInfo.Gender, doctorPersonalInfo.Birthday, doctorPersonalInfo.Country, doctorPersonalInfo.Languages);            
                Instance.ActiveUser.Save();

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                requestHandler.ExecuteErrorDelegate(requestError);
            }
        }

        /// <summary>
        /// A null image skips the upload and goes straight to the profile info update.
        /// </summary>
        public static async void UpdateDoctorProfile(byte[] image, IProfilePhotoNativeHelper nativeHelper, Models.Profile.DoctorProfileUpdateRequest updateModel, DAL.RequestHandler<DAL.Models.Profile.DoctorProfileUpdateResponse> requestHandler)
        {
            try
            {
                if (image != null)
                {
                    await UpdateProfilePhoto(image, nativeHelper);
                }

                // This async void call is not awaited, so failures of the info update reach
                // requestHandler from inside UpdateDoctorProfileInfo and not through the catch
                // below.
                UpdateDoctorProfileInfo(updateModel, requestHandler);
            }
            catch (Exception exception)
            {
                // Wrapping a single exception lets the same Handle loop below build the message
                // for either shape.
                AggregateException ex = exception as AggregateException ?? new AggregateException(exception);
                string errorMessage = "";

                // Each inner message is followed by a newline; one RequestError with message "X"
                // gives "X\n".
                ex.Handle((arg) =>
                {
                    if (arg is DAL.Base.RequestError)
                    {
                        DAL.Base.RequestError requestError = arg as DAL.Base.RequestError;
                        errorMessage += requestError.Message + "\n";
                    }
                    else
                    {
                        errorMessage += arg.Message + "\n";
                    }
                    return true;
                });

                // All failures here share the GeneralPurposeException code, with the server's own
                // code kept only inside the joined message text.
                requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.DoctorProfile, CustomRequestError.GeneralPurposeException, errorMessage));
            }
        }

        public static async void ResetPassword(ResetPasswordRequest requestModel, DAL.RequestHandler<DAL.Models.Users.ResetPasswordResponse> requestHandler)
        {
            try
            {
                var result = await new DoctorBroker().ResetPassword(requestModel);

                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.DOCTOR_SEND_FORGOT_PASSWORD_EMAIL_SUCCESS)
                {
                    // A rejected request is tagged User, not DoctorProfile as the other methods
                    // here are.
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.User, result.ResponseCode, result.ResponseMessage));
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
