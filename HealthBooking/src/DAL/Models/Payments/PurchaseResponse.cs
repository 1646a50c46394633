/*
 * Reports a purchase outcome: response code and message, the transaction's status as a string and
 * the purchase id, all set by the one constructor in that order.
 */
namespace HealthBooking.DAL.Models.Payments
{
    public class PurchaseResponse
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string TransactionStatus { get; set; }
        public string PurchaseId { get; set; }

        public PurchaseResponse(int responseCode, string responseMessage, string transactionStatus, string purchaseId)
        {
            ResponseCode = responseCode;
            ResponseMessage = responseMessage;
            TransactionStatus = transactionStatus;
            PurchaseId = purchaseId;
        }
    }
}
