/*
 * Turns a successful registration or login into a locally stored session. Each public method
 * awaits a LoginBroker call and compares ResponseCode with REGISTER_LOGIN_SUCCESS. Any other code
 * becomes a RequestError tagged BrokerEntity.Login, and a thrown RequestError goes to the error
 * delegate. On success the method puts the returned token into Globals.NetworkHeader.SC_SSO_TOKEN
 * and builds a User or Doctor from the login details. It then replaces every stored record of that
 * type with the new one and asks UserManager or DoctorManager to reload its cached active user.
 * Only after all of that does it call the success delegate, so handlers see the new session
 * already in place.
 */
using HealthBooking.BL.Models.Login;
using HealthBooking.BL.Models.Users;
using HealthBooking.BL.Models.Users.Misc;
using HealthBooking.DAL;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Models;
using HealthBooking.Utilities;
using System;

namespace HealthBooking.BL.EntityManagers
{
  public class LoginManager
  {
    /// <summary>
    /// Registration reuses StoreUserData, so a successful sign-up also leaves the device logged in
    /// as the new account. The password kept locally comes from the registration request.
    /// </summary>
    public static async void UserRegistration (UserRegistrationRequest userRegistrationModel, RequestHandler<UserLoginResponse> requestHandler)
    {
      try {
        var response = await new LoginBroker ().PerformUserRegistration (userRegistrationModel);
        // The return skips StoreUserData, so a rejected registration leaves the stored user and
        // the network header untouched.
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.REGISTER_LOGIN_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.Login, response.ResponseCode, response.ResponseMessage));
          return;
        }

        StoreUserData (response, userRegistrationModel);

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    public static async void Login (LoginRequest loginModel, RequestHandler<UserLoginResponse> requestHandler)
    {
      try {
        var response = await new LoginBroker ().Login (loginModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.REGISTER_LOGIN_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.Login, response.ResponseCode, response.ResponseMessage));
          return;
        }

        // Save security header
        Globals.NetworkHeader.SC_SSO_TOKEN = response.SecurityToken;

        var loginDetails = response.UserLoginDetails;
        var user = new User (loginDetails.Id, loginDetails.Email, loginDetails.Image, loginDetails.Name,
                            loginDetails.Gender, loginDetails.Birthday, loginDetails.Country, loginDetails.Languages, loginDetails.PhoneNumber,
                            loginDetails.WantsPushNotifications, loginDetails.PaymentMethod, loginDetails.NIF, loginDetails.Favorites);

        // The token is kept both on the stored User and in the shared network header. The password
        // saved is the one the caller typed in loginModel.
        user.SetSecurityToken (response.SecurityToken);
        user.SetPassword (loginModel.Password);

        // DeleteRecords runs before Save, so at most one User row ever exists.
        // UserManager.ReloadActiveUser depends on this because it simply takes FirstOrDefault.
        var dbEntity = DatabaseEntity<User>.GetInstance (StorageManager.Instance.DBConnection);
        // Delete any previous logged in users
        dbEntity.DeleteRecords ();
        dbEntity.Save (user);

        // Reload user
        UserManager.Instance.ReloadActiveUser ();

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    /// <summary>
    /// This runs the same steps as Login but uses a QuickLoginRequest. The stored password comes
    /// from that request.
    /// </summary>
    public static async void QuickLogin (QuickLoginRequest loginModel, RequestHandler<UserLoginResponse> requestHandler)
    {
      try {
        var response = await new LoginBroker ().QuickLogin (loginModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.REGISTER_LOGIN_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.Login, response.ResponseCode, response.ResponseMessage));
          return;
        }
        // Save security header
        Globals.NetworkHeader.SC_SSO_TOKEN = response.SecurityToken;

        var loginDetails = response.UserLoginDetails;
        var user = new User (loginDetails.Id, loginDetails.Email, loginDetails.Image, loginDetails.Name,
                           loginDetails.Gender, loginDetails.Birthday, loginDetails.Country, loginDetails.Languages, loginDetails.PhoneNumber,
                           loginDetails.WantsPushNotifications, loginDetails.PaymentMethod, loginDetails.NIF, loginDetails.Favorites);

        user.SetSecurityToken (response.SecurityToken);
        user.SetPassword (loginModel.Password);

        var dbEntity = DatabaseEntity<User>.GetInstance (StorageManager.Instance.DBConnection);
        // Delete any previous logged in users
        dbEntity.DeleteRecords ();
        dbEntity.Save (user);

        // Reload user
        UserManager.Instance.ReloadActiveUser ();

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }

    /// <summary>
    /// This is the storage sequence used by registration. It reads only Password from the
    /// registration model. It returns UserManager.Instance.ActiveUser after the reload, which is
    /// the record just saved, read back from the database.
    /// </summary>
    private static User StoreUserData (UserLoginResponse loginResponse, Models.Interfaces.IUserRegistrationModel registrationModel)
    {
      // Save security header
      Globals.NetworkHeader.SC_SSO_TOKEN = loginResponse.SecurityToken;

      var loginDetails = loginResponse.UserLoginDetails;
      var user = new User (loginDetails.Id, loginDetails.Email, loginDetails.Image, loginDetails.Name,
                          loginDetails.Gender, loginDetails.Birthday, loginDetails.Country, loginDetails.Languages, loginDetails.PhoneNumber,
                          loginDetails.WantsPushNotifications, loginDetails.PaymentMethod, loginDetails.NIF, loginDetails.Favorites);

      user.SetSecurityToken (loginResponse.SecurityToken);
      user.SetPassword (registrationModel.Password);

      var dbEntity = DatabaseEntity<User>.GetInstance (StorageManager.Instance.DBConnection);
      // Delete any previous logged in users
      dbEntity.DeleteRecords ();
      dbEntity.Save (user);

      // Reload user
      UserManager.Instance.ReloadActiveUser ();

      return UserManager.Instance.ActiveUser;
    }

    /// <summary>
    /// The doctor path writes only to the Doctor table and reloads DoctorManager, so stored User
    /// rows are left as they are. The token is set in the network header, but no SetSecurityToken
    /// call is made on the Doctor object.
    /// </summary>
    public static async void LoginDoctor (DoctorLoginRequest loginModel, RequestHandler<DoctorLoginResponse> requestHandler)
    {
      try {
        var response = await new LoginBroker ().LoginDoctor (loginModel);
        if (response.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.REGISTER_LOGIN_SUCCESS) {
          requestHandler.ExecuteErrorDelegate (new RequestError (DAL.Brokerage.Base.BrokerEntity.Login, response.ResponseCode, response.ResponseMessage));
          return;
        }

        // Save security header
        Globals.NetworkHeader.SC_SSO_TOKEN = response.SecurityToken;

        // Doctor details come from DoctorLoginDetails. In place of phone number, payment method
        // and favorites, the Doctor constructor takes Specialization, Rating and
        // CredentialsValidated.
        var loginDetails = response.DoctorLoginDetails;
        var user = new Doctor (loginDetails.Id, loginDetails.Email, loginDetails.Image, loginDetails.Name,
                             loginDetails.Gender, loginDetails.Birthday, loginDetails.Country, loginDetails.Languages, 
                              loginDetails.WantsPushNotifications, loginDetails.Specialization, loginDetails.NIF, loginDetails.Rating, loginDetails.CredentialsValidated);

        user.SetPassword (loginModel.Password);

        var dbEntity = DatabaseEntity<Doctor>.GetInstance (StorageManager.Instance.DBConnection);
        // Delete any previous logged in users
        dbEntity.DeleteRecords ();
        dbEntity.Save (user);

        // Reload user
        DoctorManager.Instance.ReloadActiveUser ();

        requestHandler.ExecuteSuccessDelegate (response);
      } catch (RequestError error) {
        requestHandler.ExecuteErrorDelegate (error);
      }
    }
  }
}
