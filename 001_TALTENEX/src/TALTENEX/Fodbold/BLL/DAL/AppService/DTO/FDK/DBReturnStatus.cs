/*
 * Builds status results for service or database calls, each with a success flag, a numeric code, a
 * message and an extra payload. Static factories fix the code for each outcome: -100 for an
 * exception, -101 for a null response, -200 for a user cancel, -412 for a precondition failure, 1
 * for fake success and -1 for fake failure. IsSuccess is true only from FakeSuccess, or when a
 * caller sets it. The generic and the string-data variants repeat this pattern; the string variant
 * names its members Value, Message and Data.
 */
using System;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class DBReturnStatus
    {
        public bool IsSuccess { get; set; }
        public int ReturnValue { get; set; }
        public string MessageText { get; set; }
        public object ExtraReturnObj { get; set; }
        /// <summary>
        /// This has a private setter, so it is true only on objects made by FromNullResponse.
        /// </summary>
        public bool NullResponse { get; private set; }

        /// <summary>
        /// Copies the exception's message and uses code -100. ExtraReturnObj stays null.
        /// </summary>
        public static DBReturnStatus FromException(Exception ex)
        {
            return new DBReturnStatus
            {
                MessageText = ex.Message,
                ReturnValue = -100,
                IsSuccess = false
            };
        }
        /// <summary>
        /// IsSuccess is not set here, so it keeps its default of false. Callers can test
        /// NullResponse or check for ReturnValue -101.
        /// </summary>
        public static DBReturnStatus FromNullResponse()
        {
            return new DBReturnStatus
            {
                MessageText = "Service returned null",
                NullResponse = true,
                ReturnValue = -101
            };
        }
        /// <summary>
        /// Code -200 with IsSuccess false. This differs from FromPreconditionFailed only in its
        /// code and message.
        /// </summary>
        public static DBReturnStatus FromUserCancelledOperation()
        {
            return new DBReturnStatus
            {
                MessageText = "Operation was cancelled by user",
                ReturnValue = -200
            };
        }

        public static DBReturnStatus FromPreconditionFailed()
        {
            return new DBReturnStatus
            {
                MessageText = "Operation was cancelled by the system",
                ReturnValue = -412
            };
        }

        /// <summary>
        /// Gives IsSuccess true with ReturnValue 1 and the caller's text, without any service call
        /// behind it.
        /// </summary>
        public static DBReturnStatus FakeSuccess(string text)
        {
            return new DBReturnStatus
            {
                MessageText = text,
                ReturnValue = 1,
                IsSuccess = true
            };
        }
        /// <summary>
        /// Same as FakeSuccess(text), but with a fixed default message.
        /// </summary>
        public static DBReturnStatus FakeSuccess()
        {
            return FakeSuccess("Sweet!");
        }
        /// <summary>
        /// Code -1 with IsSuccess left false.
        /// </summary>
        public static DBReturnStatus FakeFailure(string text)
        {
            return new DBReturnStatus
            {
                MessageText = text,
                ReturnValue = -1,
            };
        }
        public static DBReturnStatus FakeFailure()
        {
            return FakeFailure("I'll be damned...");
        }
    }

    /// <summary>
    /// A typed counterpart where ExtraReturnObj is a TExtra, not an object. It has only the
    /// exception, null-response and user-cancel factories, with the same codes -100, -101 and -200.
    /// </summary>
    public class DBReturnStatus<TExtra>
    {
        public bool IsSuccess { get; set; }
        public int ReturnValue { get; set; }
        public string MessageText { get; set; }
        public TExtra ExtraReturnObj { get; set; }

        public bool NullResponse { get; private set; }
        public static DBReturnStatus<TExtra> FromException(Exception ex)
        {
            return new DBReturnStatus<TExtra>()
            {
                MessageText = ex.Message,
                ReturnValue = -100,
                IsSuccess = false
            };
        }
        public static DBReturnStatus<TExtra> FromNullResponse()
        {
            return new DBReturnStatus<TExtra>
            {
                MessageText = "Service returned null",
                NullResponse = true,
                ReturnValue = -101
            };
        }
        public static DBReturnStatus<TExtra> FromUserCancelledOperation()
        {
            return new DBReturnStatus<TExtra>
            {
                MessageText = "Operation was cancelled by user",
                ReturnValue = -200
            };
        }

    }


    /// <summary>
    /// A variant whose payload is a string in Data. Its code and message live in Value and Message,
    /// not ReturnValue and MessageText. It has the full set of factories with the same numeric
    /// codes as DBReturnStatus.
    /// </summary>
    public class DBReturnStatusOfString
    {
        public bool IsSuccess { get; set; }
        public int Value { get; set; }
        public string Message { get; set; }
        public string Data { get; set; }

        public bool NullResponse { get; private set; }
        public static DBReturnStatusOfString FromException(Exception ex)
        {
            return new DBReturnStatusOfString
            {
                Message = ex.Message,
                Value = -100,
                IsSuccess = false
            };
        }
        public static DBReturnStatusOfString FromNullResponse()
        {
            return new DBReturnStatusOfString
            {
                Message = "Service returned null",
                NullResponse = true,
                Value = -101
            };
        }
        public static DBReturnStatusOfString FromUserCancelledOperation()
        {
            return new DBReturnStatusOfString
            {
                Message = "Operation was cancelled by user",
                Value = -200
            };
        }

        public static DBReturnStatusOfString FromPreconditionFailed()
        {
            return new DBReturnStatusOfString
            {
                Message = "Operation was cancelled by the system",
                Value = -412
            };
        }

        public static DBReturnStatusOfString FakeSuccess(string text)
        {
            return new DBReturnStatusOfString
            {
                Message = text,
                Value = 1,
                IsSuccess = true
            };
        }
        public static DBReturnStatusOfString FakeSuccess()
        {
            return FakeSuccess("Hell Yeah!");
        }
        public static DBReturnStatusOfString FakeFailure(string text)
        {
            return new DBReturnStatusOfString
            {
                Message = text,
                Value = -1,
            };
        }
        public static DBReturnStatusOfString FakeFailure()
        {
            return FakeFailure("I'll be damned...");
        }
    }
}
