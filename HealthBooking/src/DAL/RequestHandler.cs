/*
 * Holds a success callback and an error callback for one request and lets the caller cancel it.
 * Once the request is cancelled, neither callback runs and both Execute methods return false.
 */
using HealthBooking.DAL.Base;

namespace HealthBooking.DAL
{
    public class RequestHandler<T>
    {
        private OnResponseSuccessfulDelegate<T> onResponseSuccessfulDelegate;
        private OnResponseErrorDelegate onResponseErrorDelegate;

        public bool IsCanceled { get; private set; }

        public RequestHandler(OnResponseSuccessfulDelegate<T> onResponseSuccessfulDelegate, OnResponseErrorDelegate onResponseErrorDelegate)
        {
            this.onResponseSuccessfulDelegate = onResponseSuccessfulDelegate;
            this.onResponseErrorDelegate = onResponseErrorDelegate;
        }

        /// <summary>
        /// Cancellation is one-way: nothing resets IsCanceled, so the handler cannot deliver
        /// results again after this call.
        /// </summary>
        public void Cancel()
        {
            IsCanceled = true;
        }

        /// <summary>
        /// Returns true only after the success callback has run; false means the request was
        /// cancelled or no callback was given.
        /// </summary>
        public bool ExecuteSuccessDelegate(T response)
        {
            if (IsCanceled || onResponseSuccessfulDelegate == null)
            {
                return false;
            }
            else
            {
                onResponseSuccessfulDelegate(response);
            }

            return true;
        }

        public bool ExecuteErrorDelegate(RequestError error)
        {
            if (IsCanceled || onResponseErrorDelegate == null)
            {
                return false;
            }
            else
            {
                onResponseErrorDelegate(error);
            }

            return true;
        }
    }
}
