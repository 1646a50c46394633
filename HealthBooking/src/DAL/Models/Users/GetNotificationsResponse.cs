/*
 * Carries the notifications reply from UserBroker.GetNotifications: a code, a message and the
 * Notification list.
 */
using HealthBooking.BL.Models.Users.Misc;
using System.Collections.Generic;

namespace HealthBooking.DAL.Models.Users
{
    public class GetNotificationsResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public List<Notification> Notifications { get; set; }

        /// <summary>
        /// The only constructor, taking all three values at once.
        /// </summary>
        public GetNotificationsResponse(int responseCode, string responseMessage, List<Notification> notifications)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            Notifications = notifications;
        }
    }
}
