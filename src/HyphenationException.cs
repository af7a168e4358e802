/*
 * Exception for hyphenation failures that carries either a message, with an optional inner
 * exception, or an HTTP status code with its reason phrase.
 */
using System;

namespace EvviTia
{
    [Serializable]
    internal class HyphenationException : Exception
    {
        /// <summary>
        /// Holds 0 and ReasonPhrase holds null unless the status-code constructor was used.
        /// </summary>
        public System.Net.HttpStatusCode StatusCode { get; }
        public string ReasonPhrase { get; }

        public HyphenationException()
        {
        }

        public HyphenationException(string message) : base(message)
        {
        }
        /// <summary>
        /// Passes nothing to the base constructor, so Message stays the default exception text.
        /// </summary>
        public HyphenationException(System.Net.HttpStatusCode statusCode, string reasonPhrase)
        {
            StatusCode = statusCode;
            ReasonPhrase = reasonPhrase;
        }

        public HyphenationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected HyphenationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
