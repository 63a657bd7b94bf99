using System;
using System.Runtime.Serialization;

namespace Welvirel.Eaf.Core.Diagnostics
{
    /// <summary>
    /// AssertionException is thrown when an assertion
    /// shows that an executed condition is not fulfilled.
    /// </summary>
    [Serializable]
    public class AssertionException : Exception
    {
        /// <summary>
        /// C'tor
        /// Initializes an instance of the AssertionException class.
        /// </summary>
        public AssertionException()
        {
        }

        /// <summary>
        /// C'tor
        /// Initializes an instance of the AssertionException class
        /// with the given message.
        /// </summary>
        /// <param name="message">message</param>
        public AssertionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// C'tor
        /// Initializes an instance of the AssertionException class
        /// with a message and an inner exception, which triggered
        /// this exception.
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="inner">inner exception</param>
        public AssertionException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// C'tor
        /// Initializes a new instance of AssertionException.
        /// </summary>
        /// <param name="info">serialization info</param>
        /// <param name="context">serialization context</param>
        protected AssertionException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

    }
}
