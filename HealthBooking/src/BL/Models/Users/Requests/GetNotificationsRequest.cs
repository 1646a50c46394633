/*
 * Carries the id of the user whose notifications are requested, copied unchanged.
 */
using System;
namespace HealthBooking.BL.Models.Users.Requests
{
    public class GetNotificationsRequest
    {
        public String UserId { get; set; }

        public GetNotificationsRequest(String UserId)
        {
            this.UserId = UserId;
        }
    }
}
