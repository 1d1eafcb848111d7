using System;

namespace AlreTor.BLL.ErrorHandling
{
    /// <summary>
    /// An error to show to the user: a message and, where there was one, the exception behind it.
    /// An ErrorInfo made without either is the empty "no error" value.
    /// </summary>
    public class ErrorInfo
    {
        public ErrorInfo()
        {
        }

        public ErrorInfo(string message)
        {
            Message = message;
        }

        /// <summary>Takes its message from the exception.</summary>
        public ErrorInfo(Exception exception) : this(exception?.Message, exception)
        {
        }

        public ErrorInfo(string message, Exception exception)
        {
            Message = message;
            Exception = exception;
        }

        public string Message { get; set; }

        public Exception Exception { get; set; }

        public bool HasError => Exception != null || !string.IsNullOrEmpty(Message);

        public override string ToString() => Message ?? string.Empty;
    }
}
