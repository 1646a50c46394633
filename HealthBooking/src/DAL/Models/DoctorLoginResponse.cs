/*
 * Wraps a doctor login result: response code, message, the security token and the doctor's
 * details. The constructor copies its four arguments into the four properties in order.
 */
namespace HealthBooking.DAL.Models
{
    public class DoctorLoginResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string SecurityToken { get; set; }
        public DoctorLoginDetails DoctorLoginDetails { get; set; }

        public DoctorLoginResponse(int ResponseCode, string ResponseMessage, string SecurityToken, DoctorLoginDetails lD)
        {
            this.ResponseCode = ResponseCode;
            this.ResponseMessage = ResponseMessage;
            this.SecurityToken = SecurityToken;
            DoctorLoginDetails = lD;
        }
    }
}
