using System;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace AlreTor.BLL.DAL.Remote.Service
{
    /// <summary>
    /// What a DTO reports through OnComplete and OnFailure: EventName tells which (BaseDTO also
    /// reports some failures through OnComplete), with the service's DBReturn, the HTTP status or
    /// the error.
    /// </summary>
    public class DtoEventArgs : EventArgs
    {
        public string EventName { get; set; }
        public DBReturnDTO DBReturn { get; set; }
        public int StatusCode { get; set; }
        public string StatusCodeName { get; set; }
        public Exception Exception { get; set; }
        public string ErrorDescription { get; set; }

        public DtoEventArgs() { }

        public DtoEventArgs(int statusCode, string statusCodeName)
        {
            StatusCode = statusCode;
            StatusCodeName = statusCodeName;
        }

        public DtoEventArgs(DBReturnDTO dbReturn)
        {
            DBReturn = dbReturn;
        }

        public DtoEventArgs(Exception exception)
        {
            Exception = exception;
            ErrorDescription = exception?.Message;
        }

        public DtoEventArgs(Exception exception, string errorDescription)
        {
            Exception = exception;
            ErrorDescription = errorDescription;
        }

        public DtoEventArgs(string errorDescription)
        {
            ErrorDescription = errorDescription;
        }
    }
}
