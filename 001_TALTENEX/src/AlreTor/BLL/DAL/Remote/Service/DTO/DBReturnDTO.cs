/*
 * Models the reply envelope read from XML elements named Value, IsSuccess, Message and Data. The
 * plain class keeps Data as text, and the generic class converts it to TData. Static factories
 * build replies locally for HTTP responses, exceptions and plain text, each with its own Value
 * code, so local and remote outcomes share one type.
 */
using System;
using System.Net.Http;
using System.Xml.Linq;
using System.Xml.Serialization;
using Newtonsoft.Json;


namespace AlreTor.BLL.DAL.Remote.Service.DTO
{
    public class DBReturnDTO : BaseDTO, IDBReturnDTO
    {
        public string Message { get; set; }
        public int Value { get; set; }
        public bool IsSuccess { get; set; }
        public string Data { get; set; }
        [XmlIgnore]
        public bool HasData { get { return !Data.IsNullEmptyOrWhiteSpace(); } }
        [XmlIgnore]
        public bool Parsed { get; set; }
        [XmlIgnore]
        public bool ParsedAndSuccess { get { return Parsed && IsSuccess; } }
        [XmlIgnore]
        public Exception LocalException { get; set;}

        public DBReturnDTO() { }

        public DBReturnDTO(XElement xe)
        {
            Parsed = ParseItemXElement(xe);
        }

        /// <summary>
        /// Parse errors are caught and written to the console, leaving Parsed false and every field
        /// at its default.
        /// </summary>
        public DBReturnDTO(string xml)
        { 
            try
            {
                XElement root = XDocument.Parse(xml).Root.StripNameSpaces();
                Parsed = ParseItemXElement(root);
            }
            catch (Exception rdE) { Console.WriteLine(rdE.Message); }
        }

        public DBReturnDTO(bool isSuccess, int value, string message)
        {
            IsSuccess = isSuccess;
            Value = value;
            Message = message;
        }

        public DBReturnDTO(bool isSuccess, int value, string message, Exception ex)
        {
            IsSuccess = isSuccess;
            Value = value;
            Message = message;
            LocalException = ex;
        }

        public static DBReturnDTO LocalErrorMessage(string message)
        {
            return new DBReturnDTO() { Message = message, Value = -2147483647, IsSuccess = false };
        }

        /// <summary>
        /// Always reports failure, even for a 2xx status: a 404 reply gives Value 404 and IsSuccess
        /// false. The generic version instead takes IsSuccess from IsSuccessStatusCode and sets
        /// Parsed.
        /// </summary>
        public static DBReturnDTO FromHttpResponseMessage(HttpResponseMessage message)
        {
            return new DBReturnDTO() { Message = message.ReasonPhrase, Value = (int)message.StatusCode, IsSuccess = false };
        }

        public static DBReturnDTO FromException(Exception ex)
        {
            return new DBReturnDTO() { Message = ex.Message, Value = -100, IsSuccess = false };
        }

        /// <summary>
        /// The exception is neither stored nor shown; only customMessage and Value -100 are kept.
        /// </summary>
        public static DBReturnDTO FromException(Exception ex, string customMessage)
        {
            return new DBReturnDTO() { Message = customMessage, Value = -100, IsSuccess = false };
        }

        /// <summary>
        /// Message becomes the ServiceResponseParseException default text, with Value -100.
        /// </summary>
        public static DBReturnDTO FromParseException()
        {
            return FromException(new ServiceResponseParseException());
        }

        public static DBReturnDTO FromText(string text)
        {
            return new DBReturnDTO() { Message = text, Value = -200, IsSuccess = false };
        }

        /// <summary>
        /// Also sets Parsed, so ParsedAndSuccess is true. FakeFailure below leaves IsSuccess and
        /// Parsed false and uses Value -1.
        /// </summary>
        public static DBReturnDTO FakeSuccess(string text)
        {
            return new DBReturnDTO() { Message = text, Value = 1, IsSuccess = true, Parsed = true };
        }
        public static DBReturnDTO FakeFailure(string text)
        {
            return new DBReturnDTO() { Message = text, Value = -1 };
        }

        public static DBReturnDTO FromResponse(string xml)
        {
            return new DBReturnDTO(xml);
        }

        /// <summary>
        /// Reads Value, IsSuccess, Message and Data in that order. Any exception stops the reading
        /// and returns false, but fields set before it keep their values.
        /// </summary>
        public virtual bool ParseItemXElement(System.Xml.Linq.XElement xe)
        {
            try
            {
                Value = xe.Element("Value").GetInt();
                IsSuccess = xe.Element("IsSuccess").GetBoolean();
                Message = xe.Element("Message").GetString();
                Data = xe.Element("Data").GetString();
                return true;
            }
            catch (Exception) { return false; }
        }
    }

    public class DBReturnDTO<TData> : BaseDTO, IDBReturnDTO
    {
        public string Message { get; set; }
        public int Value { get; set; }
        public bool IsSuccess { get; set; }
        public TData Data { get; set; }
        public bool Parsed { get; set; }
        public Exception LocalException { get; set; }

        public DBReturnDTO() { }

        public DBReturnDTO(XElement xe)
        {
            Parsed = ParseItemXElement(xe);
        }

        /// <summary>
        /// Unlike the non-generic class, parse errors here are not caught and reach the caller.
        /// </summary>
        public DBReturnDTO(string xml)
        {
            XElement root = XDocument.Parse(xml).Root.StripNameSpaces();
            Parsed = ParseItemXElement(root);
        }

        public DBReturnDTO(bool isSuccess, int value, string message)
        {
            IsSuccess = isSuccess;
            Value = value;
            Message = message;
        }

        public DBReturnDTO(bool isSuccess, int value, string message, Exception ex)
        {
            IsSuccess = isSuccess;
            Value = value;
            Message = message;
            LocalException = ex;
        }

        public static DBReturnDTO<TData> LocalErrorMessage(string message)
        {
            return new DBReturnDTO<TData>() { Message = message, Value = -2147483647, IsSuccess = false };
        }

        public static DBReturnDTO<TData> FromHttpResponseMessage(HttpResponseMessage message)
        {
            return new DBReturnDTO<TData>() { Message = message.ReasonPhrase, Value = (int)message.StatusCode, IsSuccess = message.IsSuccessStatusCode, Parsed = true };
        }

        public static DBReturnDTO<TData> FromException(Exception ex)
        {
            return new DBReturnDTO<TData>() { Message = ex.Message, Value = -100, IsSuccess = false };
        }

        public static DBReturnDTO<TData> FromText(string text)
        {
            return new DBReturnDTO<TData>() { Message = text, Value = -200, IsSuccess = false };
        }
         
        public static DBReturnDTO<TData> FromResponse(string xml)
        {
            return new DBReturnDTO<TData>(xml);
        }

        /// <summary>
        /// A failure while converting Data is only logged: Data stays default(TData) and the method
        /// still returns true, so Parsed can be true with no data.
        /// </summary>
        public virtual bool ParseItemXElement(System.Xml.Linq.XElement xe)
        {
            try
            {
                Value = xe.Element("Value").GetInt();
                IsSuccess = xe.Element("IsSuccess").GetBoolean();
                Message = xe.Element("Message").GetString();

                try
                {
                    // For an XDocument target, the whole Data element is wrapped in a new
                    // document. Other types convert the element's text; for example,
                    // <Data>42</Data> with TData int gives 42.
                    Data = typeof(TData) == typeof(System.Xml.Linq.XDocument)
                        ? (TData)Convert.ChangeType(new System.Xml.Linq.XDocument(xe.Element("Data")), typeof(TData))
                        : (TData)Convert.ChangeType(xe.Element("Data").Value, typeof(TData));
                }
                catch(Exception dE)
                {
                    Console.WriteLine(dE.Message);
                }

                return true;
            }
            catch (Exception) { return false; }
        }
    }
}
