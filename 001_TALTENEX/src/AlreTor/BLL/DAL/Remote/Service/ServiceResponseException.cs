/*
 * Exception types for unusable service replies. Each subclass sets its own flag, NullResponse,
 * EmptyResponse or ParseError, in its constructors, so code that catches ServiceResponseException
 * can tell the cause from the flags without checking the type.
 */
using System;

namespace AlreTor.BLL.DAL.Remote.Service
{
    public class ServiceResponseException : Exception
    {
        private const string DefaultMessage = "Service response exception";
        public bool NullResponse { get; set; }
        public bool EmptyResponse { get; set; }
        public bool ParseError { get; set; }

        public ServiceResponseException() : this(DefaultMessage) { }
        public ServiceResponseException(string message) : base(message) { }
        public ServiceResponseException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ServiceNullResponseException : ServiceResponseException
    {
        /// <summary>
        /// Each subclass's public DefaultMessage hides the private one in the base, so the
        /// parameterless constructors use the subclass text.
        /// </summary>
        public const string DefaultMessage = "Service response was null";
        public ServiceNullResponseException() : this(DefaultMessage) { NullResponse = true; }
        public ServiceNullResponseException(string message) : base(message) { NullResponse = true; }
    }

    public class ServiceEmptyResponseException : ServiceResponseException
    {
        public const string DefaultMessage = "Service response was empty";
        public ServiceEmptyResponseException() : this(DefaultMessage) { EmptyResponse = true; }
        public ServiceEmptyResponseException(string message) : base(message) { EmptyResponse = true; }
    }

    public class ServiceResponseParseException : ServiceResponseException
    {
        public const string DefaultMessage = "Service response was not parsed";
        public ServiceResponseParseException() : this(DefaultMessage) { ParseError = true; }
        public ServiceResponseParseException(string message) : base(message) { ParseError = true; }
        public ServiceResponseParseException(string message, Exception innerException) : base(message, innerException) { ParseError = true; }
    }
}
