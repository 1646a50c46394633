/*
 * Exception type the brokers throw, carrying an error code, message, the failing BrokerEntity and
 * the request URL.
 */
using System;
using HealthBooking.DAL.Brokerage.Base;

namespace HealthBooking.DAL.Base
{
    public class RequestError : Exception
    {
        public int ErrorCode { get; private set; }

        /// <summary>
        /// Hides Exception.Message; code holding the error as Exception reads the base message
        /// instead, which these constructors never set.
        /// </summary>
        public new string Message { get; private set; }

        public BrokerEntity entity { get; private set; }

        public string Url { get; private set; }

        public RequestError(BrokerEntity entity, string url, int errorCode, string description)
        {
            this.entity = entity;
            ErrorCode = errorCode;
            Message = description;
            Url = url;
        }

        public RequestError(BrokerEntity entity, string url, CustomRequestError errorCode, string description)
        {
            this.entity = entity;
            // Stores the CustomRequestError value as its int, so server codes and local codes
            // share ErrorCode.
            ErrorCode = (int)errorCode;
            Message = description;
            Url = url;
        }

        /// <summary>
        /// Without a URL argument, Url becomes an empty string.
        /// </summary>
        public RequestError(BrokerEntity entity, int errorCode, string description) : this(entity, "", errorCode, description)
        {
        }

        public RequestError(BrokerEntity entity, CustomRequestError errorCode, string description) : this(entity, "", errorCode, description)
        {

        }
    }
}
