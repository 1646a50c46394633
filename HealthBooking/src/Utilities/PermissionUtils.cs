using Newtonsoft.Json;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace HealthBooking.Utilities
{
    public class PermissionUtils
    {
        /// <summary>
        /// Calls SuccessAction only when location permission ends up granted. A denial returns
        /// without calling either action; an exception from the plugin goes to ErrorAction.
        /// </summary>
        public static async Task HasLocationPermissions(Action SuccessAction, Action<string, string> ErrorAction)
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
                // Asks the user only when permission is not already granted, so a granted app
                // shows no prompt.
                if (status != PermissionStatus.Granted)
                {
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Location });
                    // Takes the status from the request result so that a grant made in the prompt
                    // is honoured below.
                    status = results[Permission.Location];
                }

                if (status == PermissionStatus.Granted)
                {
                    SuccessAction();
                }

            }
            catch (Exception ex)
            {
                ErrorAction(ex.GetType().Name, ex.Message);
            }
        }
    }
}
