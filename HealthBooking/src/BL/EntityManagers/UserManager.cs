/*
 * Holds the logged-in User in a singleton and wraps UserBroker calls for photos, profile data,
 * favorites, notifications and password reset. The cached user field is filled lazily from the
 * first stored User row. Login code replaces that row and calls ReloadActiveUser. Most static
 * request methods follow one path: broker call, response code check, update and Save of ActiveUser
 * when local data changes, then the success delegate. Failures reach the error delegate as a
 * RequestError. entityAccessLock guards the database reads in HasActiveUser and the delete in
 * RemoveActiveUser.
 */
using HealthBooking.BL.Models.Profile;
using HealthBooking.BL.Models.Users;
using HealthBooking.BL.Models.Users.Misc;
using HealthBooking.BL.Models.Users.Requests;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Models.Profile;
using HealthBooking.DAL.Models.Users;
using HealthBooking.Utilities;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace HealthBooking.BL.EntityManagers
{
  public sealed class UserManager
  {
    /// <summary>
    /// The static readonly initializer creates the single instance when the type is initialized.
    /// The private constructor stops any other code from creating a second one.
    /// </summary>
    private static readonly UserManager instance = new UserManager ();

    private UserManager ()
    {
    }

    public static UserManager Instance { get { return instance; } }

    /// <summary>
    /// Only HasActiveUser and RemoveActiveUser take this lock. ActiveUser and ReloadActiveUser read
    /// the database without it.
    /// </summary>
    private object entityAccessLock = new object ();

    private User user;

    /// <summary>
    /// This loads lazily. When no User row exists, user stays null, so every get queries again and
    /// returns null until someone logs in.
    /// </summary>
    public User ActiveUser { 
      get {
        if (user == null)
          ReloadActiveUser ();

        return user;
      }
    }

    /// <summary>
    /// This checks the database on every call instead of the cached field, so it reflects what is
    /// stored even when the cache is stale. It returns false when GetInstance yields null.
    /// </summary>
    public bool HasActiveUser {
      get {
        lock (entityAccessLock) {
          DatabaseEntity<User> userEntity = DatabaseEntity<User>.GetInstance (StorageManager.Instance.DBConnection);

          if (userEntity == null)
            return false;

          return (userEntity.GetListQuery ().FirstOrDefault () != null);
        }
      }
    }

    /// <summary>
    /// This takes the first stored row, which is the only one because login deletes before saving.
    /// It overwrites the cache even when the result is null.
    /// </summary>
    public User ReloadActiveUser ()
    {
      DatabaseEntity<User> userEntity = DatabaseEntity<User>.GetInstance (StorageManager.Instance.DBConnection);
      user = userEntity.GetListQuery ().FirstOrDefault ();
      return user;
    }

    /// <summary>
    /// HasActiveUser takes the lock and releases it, and then the lock is taken again here.
    /// Clearing user makes the next ActiveUser read go back to the now empty table and return null.
    /// </summary>
    public void RemoveActiveUser ()
    {
      if (HasActiveUser) {
        lock (entityAccessLock) {
          DatabaseEntity<User> userEntity = DatabaseEntity<User>.GetInstance (StorageManager.Instance.DBConnection);
          userEntity.DeleteRecords ();
          user = null;
        }
      }
    }

    /// <summary>
    /// A linear scan over the active user's favorites compares DoctorId with ordinal,
    /// case-sensitive Equals. It returns false when nobody is logged in.
    /// </summary>
    public bool IsDoctorFavorite (string DoctorId)
    {
      if (ActiveUser != null) {
        foreach (Favorite favorite in ActiveUser.Favorites) {
          if (favorite.DoctorId.Equals (DoctorId)) {
            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// The downloaded bytes are written by the native helper. The path it returns is set on
    /// ActiveUser and persisted. A non-success code is reported with BrokerEntity.Login.
    /// </summary>
    public static async Task GetProfilePhoto (IProfilePhotoNativeHelper nativeHelper, ImageDownloadRequest requestModel, RequestHandler<ImageDownloadResponse> requestHandler)
    {
      try {
        var response = await new UserBroker ().DownloadUserPhoto (requestModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_DOWNLOAD_IMAGE_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.Login, response.ResponseCode, response.ResponseMessage));
          return;
        }

        string storagePath = nativeHelper.StoreProfilePicture (response.Image);

        Instance.ActiveUser.SetImage (storagePath);
        Instance.ActiveUser.Save ();

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    /// <summary>
    /// requestHandler may be null. Success then uses ?. so nothing is called. The when filter
    /// leaves the RequestError uncaught, so it reaches the awaiting caller, which UpdateUserProfile
    /// relies on. A non-success code is thrown so it follows that same route.
    /// </summary>
    public static async Task UpdateProfilePhoto (byte[] image, IProfilePhotoNativeHelper nativeHelper, RequestHandler<ImageUserResponse> requestHandler)
    {
      try {
        ImageUserRequest updateRequest = new ImageUserRequest (Instance.ActiveUser.Id, image);

        var response = await new UserBroker ().UploadUserPhoto (updateRequest);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_UPDATE_SUCCESS)
          throw new RequestError (DAL.Brokerage.Base.BrokerEntity.User, response.ResponseCode, response.ResponseMessage);

        // The local image bytes, not a server copy, are stored, and only after the upload has
        // succeeded.
        string storagePath = nativeHelper.StoreProfilePicture (image);

        Instance.ActiveUser.SetImage (storagePath);
        Instance.ActiveUser.Save ();

        requestHandler?.ExecuteSuccessDelegate (response);
      } catch (RequestError error) when (requestHandler != null) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    /// <summary>
    /// After the server accepts the update, the same request values are copied onto the local
    /// record, with PaymentMethod converted through ToString.
    /// </summary>
    public static async void UpdateUserProfileInfo (UserProfileUpdateRequest updateModel, RequestHandler<UserProfileUpdateResponse> requestHandler)
    {
      try {
        var response = await new UserBroker ().UpdateUserProfile (updateModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_UPDATE_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.Login, response.ResponseCode, response.ResponseMessage));
          return;
        }

        Instance.ActiveUser.SetProfileDetails (updateModel.Name, updateModel.Gender, updateModel.Birthday, updateModel.Country,
                                                                updateModel.Languages, updateModel.PhoneNumber, updateModel.NIF, updateModel.PaymentMethod.ToString ());
        Instance.ActiveUser.Save ();

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    /// <summary>
    /// The photo upload is awaited first with a null handler, so its failure throws into the catch
    /// below and the profile text is never sent. UpdateUserProfileInfo is then started without
    /// awaiting, and it reports its own outcome to the same handler.
    /// </summary>
    public static async void UpdateUserProfile (byte[] image, IProfilePhotoNativeHelper nativeHelper, UserProfileUpdateRequest updateModel, RequestHandler<UserProfileUpdateResponse> requestHandler)
    {
      try {
        if (image != null) {
          await UpdateProfilePhoto (image, nativeHelper, null);
        }

        UpdateUserProfileInfo (updateModel, requestHandler);
      } catch (Exception exception) {
        // A single exception is wrapped so Handle can walk it. The callback returns true for every
        // inner exception, so none is rethrown. Each message is appended with a trailing newline;
        // for example, one RequestError with message "Upload failed" gives "Upload failed\n".
        AggregateException ae = exception as AggregateException ?? new AggregateException (exception);
        string errorMessage = "";
        ae.Handle ((arg) => {
          if (arg is RequestError) {
            RequestError error = arg as RequestError;
            errorMessage = errorMessage + error.Message + "\n";
          } else {
            errorMessage = errorMessage + arg.Message + "\n";
          }
          return true;
        });
        // All collected messages are reported as one error with GeneralPurposeException and
        // BrokerEntity.User.
        requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.User, CustomRequestError.GeneralPurposeException, errorMessage));
      }
    }

    /// <summary>
    /// The server returns the whole favorites list, which replaces the local list instead of being
    /// toggled locally. RemoveFavorites works the same way.
    /// </summary>
    public static async void ToogleFavorite (ToggleFavoriteRequest requestModel, RequestHandler<ToggleFavoriteResponse> requestHandler)
    {
      try {
        var response = await new UserBroker ().ToogleFavorite (requestModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_UPDATE_FAVORITE_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.User, response.ResponseCode, response.ResponseMessage));
          return;
        }

        Instance.ActiveUser.SetFavorites (response.Favorites.ToArray ());
        Instance.ActiveUser.Save ();

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError requestError) {
        requestHandler.ExecuteErrorDelegate (requestError);
      }
    }

    public static async void RemoveFavorites (RemoveFavoritesRequest requestModel, RequestHandler<RemoveFavoritesResponse> requestHandler)
    {
      try {
        var response = await new UserBroker ().RemoveFavorites (requestModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_UPDATE_FAVORITE_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.User, response.ResponseCode, response.ResponseMessage));
          return;
        }

        Instance.ActiveUser.SetFavorites (response.Favorites.ToArray ());
        Instance.ActiveUser.Save ();

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError requestError) {
        requestHandler.ExecuteErrorDelegate (requestError);
      }
    }

    public static async void GetFavorites (GetFavoritesRequest requestModel, RequestHandler<GetFavoritesResponse> requestHandler)
    {
      try {
        var response = await new UserBroker ().GetFavorites (requestModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_GET_FAVORITES_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.User, response.ResponseCode, response.ResponseMessage));
          return;
        }

        // A null Favorites list in a successful response leaves the stored favorites and the saved
        // record unchanged.
        if (response.Favorites != null) {
          Instance.ActiveUser.SetFavorites (response.Favorites.ToArray ());
          Instance.ActiveUser.Save ();
        }

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError requestError) {
        requestHandler.ExecuteErrorDelegate (requestError);
      }
    }

    /// <summary>
    /// This only forwards the response; no local state is changed. GetNotifications works the same
    /// way.
    /// </summary>
    public static async void GetFavoritesDetails (GetFavoritesDetailsRequest requestModel, RequestHandler<GetFavoritesDetailsResponse> requestHandler)
    {
      try {
        var response = await new UserBroker ().GetFavoritesDetails (requestModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_GET_FAVORITES_DETAILS_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.User, response.ResponseCode, response.ResponseMessage));
          return;
        }

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError requestError) {
        requestHandler.ExecuteErrorDelegate (requestError);
      }
    }

    public static async void GetNotifications (GetNotificationsRequest requestModel, RequestHandler<GetNotificationsResponse> requestHandler)
    {
      try {
        var response = await new UserBroker ().GetNotifications (requestModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_GET_NOTIFICATIONS_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.User, response.ResponseCode, response.ResponseMessage));
          return;
        }

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError requestError) {
        requestHandler.ExecuteErrorDelegate (requestError);
      }
    }

    /// <summary>
    /// Success here is USER_SEND_FORGOT_PASSWORD_EMAIL_SUCCESS. The stored user is not changed.
    /// </summary>
    public static async void ResetPassword (ResetPasswordRequest requestModel, RequestHandler<ResetPasswordResponse> requestHandler)
    {
      try {
        var response = await new UserBroker ().ResetPassword (requestModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_SEND_FORGOT_PASSWORD_EMAIL_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.User, response.ResponseCode, response.ResponseMessage));
          return;
        }

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError requestError) {
        requestHandler.ExecuteErrorDelegate (requestError);
      }
    }
  }
}
