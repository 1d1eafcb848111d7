/*
 * Wraps the outcome of reading a service reply: a single item, a list, a DBReturnDTO, or a failure
 * carrying an exception or an ErrorInfo. The constructor used decides which of IsSingle, IsList
 * and Parsed are true and which members stay null.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.ErrorHandling;

namespace AlreTor.BLL.DAL.Remote.Service
{

    public class ServiceResult<T>
    {
        /// <summary>
        /// Text given to every ErrorInfo that this class builds from an exception.
        /// </summary>
        private static string DataParseError = "Der opstod en fejl under behandling af data fra serveren!";

        public DBReturnDTO DBReturn { get; private set; }
        public T Single { get; private set; }
        public List<T> List { get; private set; }
        public bool Parsed { get; private set; }
        public Exception ParseException { get; private set; }
        public ErrorInfo Error { get; private set; }

        public bool IsSingle { get; private set; }
        public bool IsList { get; private set; }

        public T SingleOrDefault { get { return Single ?? default; } }
        public List<T> ListOrDefault { get { return List ?? default; ; } }

        /// <summary>
        /// Parsed is true, but IsSingle and IsList both stay false; only DBReturn is set.
        /// </summary>
        public ServiceResult(DBReturnDTO dbReturn)
        { 
            DBReturn = dbReturn;
            Parsed = true;
        }

        public ServiceResult(T result) { 
            IsSingle = true;
            Single = result;
            Parsed = true;
        }

        public ServiceResult(T result, DBReturnDTO dbReturn)
        {
            IsSingle = true;
            Single = result;
            Parsed = true;
            DBReturn = dbReturn;
        }

        public ServiceResult(List<T> result) { 
            IsList = true;
            List = result;
            Parsed = true;
        }
 
        /// <summary>
        /// Parsed stays false, and Error combines DataParseError with the exception.
        /// </summary>
        public ServiceResult(Exception parseException)
        {
            ParseException = parseException;
            Error = new ErrorInfo(DataParseError, parseException);
        }
        /// <summary>
        /// With success true, no Error is created even when exception is not null.
        /// </summary>
        public ServiceResult(bool success, Exception exception)
        {
            Parsed = success;
            ParseException = exception;
            if (!success)
            {
                Error = new ErrorInfo(DataParseError, exception);
            }
        }

        /// <summary>
        /// The given error is used as is and may be null.
        /// </summary>
        public ServiceResult(bool parsed, ErrorInfo error)
        {
            Parsed = parsed;
            Error = error;
        }
    }
}
