/*
 * Wraps each booking call in a static async method that creates a new BookingBroker, awaits the
 * server reply and compares its numeric response code with the expected success value. A match
 * passes the whole response to the handler's success delegate. A mismatch becomes a new
 * RequestError carrying the server's code and message, sent to the error delegate. A RequestError
 * thrown during the call goes to the error delegate as it is. The class has no fields, so calls
 * share no state and need no order, and because each method is async void, results arrive only
 * through the handler.
 */
using System;

using Plugin.Permissions;

using HealthBooking.BL.Models.Booking;
using HealthBooking.DAL.Brokerage;
using HealthBooking.DAL.Brokerage.Base;
using HealthBooking.DAL.Base;
using Newtonsoft.Json;
using HealthBooking.DAL;

namespace HealthBooking.BL.EntityManagers
{
    /// <summary>
    /// Each method accepts one server response code as success and turns any other into a
    /// RequestError tagged as Search.
    /// </summary>
    public class BookingManager
    {
        /// <summary>
        /// Passes the request model to the broker unchanged and gives the success delegate the full
        /// response object, not just its list.
        /// </summary>
        public static async void GetRequestedAppointments(GetRequestedAppointmentsRequest requestModel, DAL.RequestHandler<DAL.Models.Booking.GetRequestedAppointmentsResponse> requestHandler)
        {
            try
            {
                var result = await new BookingBroker().GetRequestedAppointments(requestModel);

                // A plain integer equality test: any other code, even a success code from another
                // operation, takes the error path.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.APPOINTMENTS_GET_REQUESTED)
                {
                    // Errors from this booking call carry the Search tag, so code that branches on
                    // BrokerEntity sees them as search failures.
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
                    // Returning here keeps the success delegate from also running after an error
                    // has been reported.
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                // Only RequestError is caught; exceptions of any other type leave the async void
                // method and never reach the handler.
                requestHandler.ExecuteErrorDelegate(requestError);
            }

        }

        /// <summary>
        /// Success depends only on the response code, not on the action the request asked for; for
        /// example, a cancel request answered with the approve code still reaches the success
        /// delegate.
        /// </summary>
        public static async void ManageAppointment(ManageAppointmentRequest requestModel, DAL.RequestHandler<DAL.Models.Booking.ManageAppointmentResponse> requestHandler)
        {
            try
            {
                var result = await new BookingBroker().ManageAppointment(requestModel);

                // Both a cancellation and an approval count as success when managing an appointment.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_CANCEL_APPOINTMENT_SUCCESS && result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.APPOINTMENT_APPROVE_SUCCESS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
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
        /// Takes a GetSlotsRequest and yields a GetSlotsResponse, and succeeds only on the slots
        /// code, not an appointments code.
        /// </summary>
        public static async void GetAppointments(GetSlotsRequest requestModel, DAL.RequestHandler<DAL.Models.Booking.GetSlotsResponse> requestHandler)
        {
            try
            {
                var result = await new BookingBroker().GetAppointments(requestModel);

                // The slots list inside the response is not inspected, so an empty list with the
                // success code is still reported as success.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.SLOTS_GET_SUCCESS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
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
        /// Differs from GetBookedAppointmentsByDay only in its request and response types and the
        /// broker method it calls.
        /// </summary>
        public static async void GetAllBookedAppointments(GetAllBookedAppointmentsRequest requestModel, DAL.RequestHandler<DAL.Models.Booking.GetAllBookedAppointmentsResponse> requestHandler)
        {
            try
            {
                var result = await new BookingBroker().GetAllBookedAppointments(requestModel);

                // Both booked-appointment calls accept the same code.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.APPOINTMENTS_GET_BOOKED)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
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
        /// Any day filter travels inside the request model; this method adds no date handling of
        /// its own.
        /// </summary>
        public static async void GetBookedAppointmentsByDay(GetBookedAppointmentsRequest requestModel, DAL.RequestHandler<DAL.Models.Booking.GetBookedAppointmentsResponse> requestHandler)
        {
            try
            {
                var result = await new BookingBroker().GetBookedAppointmentsByDay(requestModel);

                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.APPOINTMENTS_GET_BOOKED)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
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
        /// BookAppointment, BookHomeAppointment and BookServiceAppointment differ only in request
        /// type and broker method, and all three return a BookingResponse, so one handler type
        /// serves them all.
        /// </summary>
        public static async void BookAppointment(BookingRequest requestModel, DAL.RequestHandler<DAL.Models.Booking.BookingResponse> requestHandler)
        {
            try
            {
                var result = await new BookingBroker().BookAppointment(requestModel);

                // Home, clinic and service bookings all accept the same success code.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.APPOINTMENT_CREATE_SUCCESS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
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
        /// Same flow as BookAppointment, with a HomeBookingRequest sent through the broker's home
        /// booking call.
        /// </summary>
        public static async void BookHomeAppointment(HomeBookingRequest requestModel, DAL.RequestHandler<DAL.Models.Booking.BookingResponse> requestHandler)
        {
            try
            {
                var result = await new BookingBroker().BookHomeAppointment(requestModel);

                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.APPOINTMENT_CREATE_SUCCESS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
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
        /// Same flow again, with a ServiceBookingRequest; the success check uses the shared
        /// creation code.
        /// </summary>
        public static async void BookServiceAppointment(ServiceBookingRequest requestModel, DAL.RequestHandler<DAL.Models.Booking.BookingResponse> requestHandler)
        {
            try
            {
                var result = await new BookingBroker().BookServiceAppointment(requestModel);

                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.APPOINTMENT_CREATE_SUCCESS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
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
        /// Returns a CancelAppointmentResponse, a different type from ManageAppointment's response,
        /// although both accept the cancel code.
        /// </summary>
        public static async void CancelAppointment(CancelAppointmentRequest requestModel, DAL.RequestHandler<DAL.Models.Booking.CancelAppointmentResponse> requestHandler)
        {
            try
            {
                var result = await new BookingBroker().CancelAppointment(requestModel);

                // A cancellation reports the same code ManageAppointment accepts.
                if (result.ResponseCode != (int)DAL.Enum.ResponseCodes.HBOperationCodes.USER_CANCEL_APPOINTMENT_SUCCESS)
                {
                    requestHandler.ExecuteErrorDelegate(new DAL.Base.RequestError(BrokerEntity.Search, result.ResponseCode, result.ResponseMessage));
                    return;
                }

                requestHandler.ExecuteSuccessDelegate(result);
            }
            catch (DAL.Base.RequestError requestError)
            {
                // A RequestError thrown by the broker keeps its own entity tag, which may differ
                // from the Search tag used for code mismatches above.
                requestHandler.ExecuteErrorDelegate(requestError);
            }
        }

    }
}
