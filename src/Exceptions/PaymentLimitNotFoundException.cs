/*
 * Exception type for a payment limit that cannot be found. It offers the standard constructors,
 * including the protected serialization constructor that goes with the Serializable attribute.
 */
using System;
using System.Runtime.Serialization;

namespace Clients.IikoCard.Pos.Exceptions
{
    [Serializable]
    public class PaymentLimitNotFoundException : Exception
    {
        public PaymentLimitNotFoundException() { }
        public PaymentLimitNotFoundException(string message) : base(message) { }
        public PaymentLimitNotFoundException(string message, Exception innerException) : base(message, innerException) { }
        protected PaymentLimitNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
