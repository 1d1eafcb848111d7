/*
 * Records one service call's method name, HTTP response and elapsed time, with checks for status
 * 200, 400 and 404.
 */
using System;

namespace AlreTor.BLL.DAL.Remote.Service
{
    public class ServiceResponseInfo
    {
        public string ServiceMethod { get; set; }
        public System.Net.Http.HttpResponseMessage HttpMessage { get; set; }
        public TimeSpan Time { get; set; }
        /// <summary>
        /// The cast truncates toward zero, so 1.9 ms gives 1.
        /// </summary>
        public int TimeMS { get { var time = Time; return (int)time.TotalMilliseconds; } }
        /// <summary>
        /// Not set by the constructor, so it stays null unless assigned.
        /// </summary>
        public Exception Exception { get; set; } 

        /// <summary>
        /// This and the other status checks return false when HttpMessage is null rather than
        /// throwing.
        /// </summary>
        public bool IsOK {
            get {
                return HttpMessage != null && HttpMessage.StatusCode == System.Net.HttpStatusCode.OK;
            }
        }

        public bool IsBadRequest
        {
            get
            {
                return HttpMessage != null && HttpMessage.StatusCode == System.Net.HttpStatusCode.BadRequest;
            }
        }

        public bool IsNotFound {
            get {
                return HttpMessage != null && HttpMessage.StatusCode == System.Net.HttpStatusCode.NotFound;
            }
        }

        public ServiceResponseInfo(string serviceMethod, System.Net.Http.HttpResponseMessage httpMessage, TimeSpan time)
        {
            ServiceMethod = serviceMethod;
            HttpMessage = httpMessage;
            Time = time;
        }
    }
}
