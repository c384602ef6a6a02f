/*
 * Plain exception with the three standard constructors, marked DataContract; message and inner
 * exception go to the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Evvetia.Common.Exceptions
{
    [DataContract]
    public class DuplicateException : Exception
    {
        public DuplicateException()
        {
        }

        public DuplicateException(string message) : base(message)
        {
        }

        public DuplicateException(string message, Exception exception) : base(message, exception)
        {
        }
    }
}
