/*
 * Defines a database exception whose four constructors pass their arguments straight to
 * DbException; the SerializationInfo and StreamingContext overload follows the standard
 * serialization constructor pattern.
 */
using System;
using System.Data.Common;
using System.Runtime.Serialization;


namespace Quavito.AlleNia
{
    public class TransactionNullException : DbException, ISerializable
    {
        public TransactionNullException() : base()
        {
 
        }

        public TransactionNullException(string message)
            : base(message)
        {
 
        }

        public TransactionNullException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public TransactionNullException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

    }
}
