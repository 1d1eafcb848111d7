/*
 * Carries the outcome of a service call: the request Uri, an optional exception and a success
 * flag. The Uri-and-exception constructor leaves ResponseMessageIsSuccess false, and
 * ResponseMessage is filled only through its property.
 */
using System;
using System.Net.Http;

namespace AlreTor.BLL.Messaging
{
	public class ServiceProxyMessage
	{
		public bool ResponseMessageIsSuccess { get; set; }
		public Exception Exception { get; set; }
		public Uri Uri { get; set; }
		public HttpResponseMessage ResponseMessage { get; set; }

		public ServiceProxyMessage(Uri uri, Exception ex)
		{
			Uri = uri;
			Exception = ex;
		}

		public ServiceProxyMessage(Uri uri, Exception ex, bool responseMessageIsSuccess)
        {
			Uri = uri;
			Exception = ex;
			ResponseMessageIsSuccess = responseMessageIsSuccess;
		}

        public ServiceProxyMessage(Uri uri, bool responseMessageIsSuccess)
        {
            Uri = uri;           
            ResponseMessageIsSuccess = responseMessageIsSuccess;
        }
	}
}
