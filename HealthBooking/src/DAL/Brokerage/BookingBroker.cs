/*
 * Sends slot and appointment operations to the app's backend: each public method builds a route
 * under Slots/ and posts its request model as JSON through the inherited postWithJSON, returning
 * the deserialized response. EntityRelativeUrl is empty, so each route is used exactly as written.
 * The class keeps no state of its own, and no method relies on another having been called first.
 */
using HealthBooking.BL.Models.Booking;
using HealthBooking.DAL.Base;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Models.Booking;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace HealthBooking.DAL.Brokerage
{
    /// <summary>
    /// Defines the <see cref="BookingBroker" />
    /// </summary>
    public class BookingBroker : BaseEntityBroker
    {
        /// <summary>
        /// Gets or sets the BrokerEntity
        /// </summary>
        protected override BrokerEntity BrokerEntity { get { return BrokerEntity.Booking; } }
        


        /// <summary>
        /// Gets or sets the EntityRelativeUrl
        /// </summary>
        protected override string EntityRelativeUrl { get { return string.Empty; } }

        /// <summary>
        /// The GetAppointments
        /// </summary>
        /// <returns>The <see cref="Task{GetSlotsResponse}"/></returns>
        public async Task<GetSlotsResponse> GetAppointments(GetSlotsRequest model)
        {
            // Fetches slots for a doctor; the GetByDoctor route is what the request model is
            // posted to, even though the method is named GetAppointments.
            string url = EntityRelativeUrl + "Slots/GetByDoctor";
            return await postWithJSON<GetSlotsRequest, GetSlotsResponse>(url, model);
        }

        public async Task<GetRequestedAppointmentsResponse> GetRequestedAppointments(GetRequestedAppointmentsRequest model)
        {
            // Each method here follows the same two steps: join the empty prefix with a fixed
            // route, then post the model and await the typed reply.
            string url = EntityRelativeUrl + "Slots/GetRequestedAppointments";
            return await postWithJSON<GetRequestedAppointmentsRequest, GetRequestedAppointmentsResponse>(url, model);
        }

        public async Task<GetAllBookedAppointmentsResponse> GetAllBookedAppointments(GetAllBookedAppointmentsRequest model)
        {
            // Returns every booked appointment matching the request, while
            // GetBookedAppointmentsByDay below narrows the same data to one day through its own
            // route.
            string url = EntityRelativeUrl + "Slots/GetAllBookedAppointments";
            return await postWithJSON<GetAllBookedAppointmentsRequest, GetAllBookedAppointmentsResponse>(url, model);
        }

        public async Task<GetBookedAppointmentsResponse> GetBookedAppointmentsByDay(GetBookedAppointmentsRequest model)
        {
            string url = EntityRelativeUrl + "Slots/GetBookedAppointmentsByDay";
            return await postWithJSON<GetBookedAppointmentsRequest, GetBookedAppointmentsResponse>(url, model);
        }

        public async Task<BookingResponse> BookAppointment(BookingRequest model)
        {
            // BookAppointment, BookHomeAppointment and BookServiceAppointment all return
            // BookingResponse, so callers read the result the same way whichever booking kind was
            // made.
            string url = EntityRelativeUrl + "Slots/BookAppointment";
            return await postWithJSON<BookingRequest, BookingResponse>(url, model);
        }

        public async Task<BookingResponse> BookHomeAppointment(HomeBookingRequest model)
        {
            // The home variant differs only in request type and route; the reply type is shared.
            string url = EntityRelativeUrl + "Slots/BookHomeAppointment";
            return await postWithJSON<HomeBookingRequest, BookingResponse>(url, model);
        }

        public async Task<BookingResponse> BookServiceAppointment(ServiceBookingRequest model)
        {
            // The route is BookServiceHomeAppointment, which does not match the method name, so
            // search by route when tracing this call on the server.
            string url = EntityRelativeUrl + "Slots/BookServiceHomeAppointment";
            return await postWithJSON<ServiceBookingRequest, BookingResponse>(url, model);
        }

        public async Task<CancelAppointmentResponse> CancelAppointment(CancelAppointmentRequest model)
        {
            // Cancellation has its own request and response pair rather than reusing the booking
            // types.
            string url = EntityRelativeUrl + "Slots/CancelAppointment";
            return await postWithJSON<CancelAppointmentRequest, CancelAppointmentResponse>(url, model);
        }

        public async Task<ManageAppointmentResponse> ManageAppointment(ManageAppointmentRequest model)
        {
            // Posts a ManageAppointmentRequest; what change it makes is decided by the request
            // contents and the server.
            string url = EntityRelativeUrl + "Slots/ManageAppointment";
            return await postWithJSON<ManageAppointmentRequest, ManageAppointmentResponse>(url, model);
        }
    }
}
