/*
 * Carries the list of doctor ids whose favourite details are wanted; the list is stored by
 * reference.
 */
using System;
using System.Collections.Generic;

namespace HealthBooking.BL.Models.Users.Requests
{
    public class GetFavoritesDetailsRequest
    {
        public List<String> IdDoctors { get; set; }

        public GetFavoritesDetailsRequest(List<String> IdDoctors)
        {
            this.IdDoctors = IdDoctors;
        }
    }
}
