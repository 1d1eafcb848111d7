/*
 * Describes one timeout: what produced it, the service address, the timeout length and the caught
 * exception.
 */
using System;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL;

namespace AlreTor.BLL.Timing
{
    public class TimeoutInfo
    {
        public Exception Exception { get; set; }
        public TimeSpan Timeout { get; set; }
        public DateTime Created { get; set; }            
        public TimeoutGenerator Generator { get; set; }
        public Uri ServiceUri { get; set; }

        /// <summary>
        /// Created is not set here, so it keeps the default DateTime value; callers that need a
        /// time must assign it.
        /// </summary>
        public static TimeoutInfo FromServiceProxy(Uri uri, TimeSpan timeout, TaskCanceledException ex)
        {
            return new TimeoutInfo 
            { 
                Generator = TimeoutGenerator.ServiceProxy, 
                ServiceUri = uri, 
                Timeout = timeout, 
                Exception = ex 
            };
        }
    }
}
