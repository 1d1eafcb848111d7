/*
 * Wraps a service failure in an ErrorInfo and substitutes a new ServiceResponseException when no
 * exception is available, either because the argument is null or because the result has no
 * ParseException.
 */
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.ErrorHandling;
using System;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class ErrorHandlingUtils
	{
        public static ErrorInfo ServiceError(Exception exception)
        {
            exception ??= new ServiceResponseException();
            return new ErrorInfo(exception);
        }
        public static ErrorInfo ServiceError<T>(ServiceResult<T> serviceResult)
        {
            var exception = serviceResult.ParseException ?? new ServiceResponseException();
            return new ErrorInfo(exception);
        }
	}
}
