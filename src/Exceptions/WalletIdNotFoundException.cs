/*
 * Exception type for a wallet id that cannot be found. It offers the standard constructors,
 * including the protected serialization constructor used with Serializable.
 */
using System;
using System.Runtime.Serialization;

namespace Clients.IikoCard.Pos.Exceptions
{
    [Serializable]
    public class WalletIdNotFoundException : Exception
    {
        public WalletIdNotFoundException() { }
        public WalletIdNotFoundException(string message) : base(message) { }
        public WalletIdNotFoundException(string message, Exception innerException) : base(message, innerException) { }
        protected WalletIdNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
