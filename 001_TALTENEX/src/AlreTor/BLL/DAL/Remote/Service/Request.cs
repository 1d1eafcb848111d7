using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace AlreTor.BLL.DAL.Remote.Service
{
    /// <summary>
    /// An event-style service call, as the DTOs (BaseDTO) make them: Run sends a GET, RunPost posts
    /// a prepared body; the outcome is reported once, through OnComplete (Result) for a success
    /// status or OnFailure (Exception, ErrorDescription) otherwise. It goes through ServiceProxy.
    /// </summary>
    public class Request
    {
        /// <summary>
        /// What the caller wants in Result: the reply text, or for Int the number the reply holds
        /// (the text when it holds none). Single is one object (for example a DBReturn) as text.
        /// </summary>
        public enum RequestOutputType
        {
            String,
            Int,
            Single
        }

        /// <summary>
        /// The reply format asked for (the Accept header) and the posted body's media type.
        /// </summary>
        public enum ServiceOutputFormat
        {
            Xml,
            Json
        }

        /// <summary>
        /// Rest: parameters without a name go into the path, named ones into the query string.
        /// </summary>
        public enum UriParameterStyle
        {
            Rest
        }

        private readonly ServiceInfo service;
        private readonly string method;
        private readonly List<RequestParameter> parameters;
        private readonly List<RequestHttpHeader> httpHeaders;

        public ServiceOutputFormat OutputFormat { get; private set; }
        public RequestOutputType OutputType { get; private set; }
        public UriParameterStyle UriStyle { get; set; } = UriParameterStyle.Rest;

        public event EventHandler<RequestEventArgs> OnComplete;
        public event EventHandler<RequestEventArgs> OnFailure;

        public Request(ServiceInfo service, string method, ServiceOutputFormat outputFormat, RequestOutputType outputType)
            : this(service, method, outputFormat, outputType, null, null) { }

        public Request(ServiceInfo service, string method, ServiceOutputFormat outputFormat, RequestOutputType outputType, List<RequestParameter> parameters, List<RequestHttpHeader> httpHeaders)
        {
            this.service = service;
            this.method = method;
            OutputFormat = outputFormat;
            OutputType = outputType;
            this.parameters = parameters;
            this.httpHeaders = httpHeaders;
        }

        public void Run()
        {
            _ = Send(proxy => proxy.Get());
        }

        public void RunPost(string payload)
        {
            _ = Send(proxy => proxy.PostText(payload, MediaType));
        }

        private string MediaType => OutputFormat == ServiceOutputFormat.Json ? RequestHttpHeader.AcceptApplicationJson : RequestHttpHeader.AcceptApplicationXml;

        private async Task Send(Func<ServiceProxy<string>, Task<string>> call)
        {
            RequestEventArgs args;
            try
            {
                var proxy = CreateProxy();
                var body = await call(proxy);
                args = proxy.ResponseOK
                    ? new RequestEventArgs { Result = ToResult(body) }
                    : new RequestEventArgs { ErrorDescription = Describe(proxy.ResponseMessage.StatusCode, proxy.ResponseMessage.ReasonPhrase), Result = body };
            }
            catch (Exception ex)
            {
                args = new RequestEventArgs { Exception = ex, ErrorDescription = ex.Message };
            }

            if (args.ErrorDescription == null) OnComplete?.Invoke(this, args);
            else OnFailure?.Invoke(this, args);
        }

        private ServiceProxy<string> CreateProxy()
        {
            var proxy = new ServiceProxy<string>(method, service);
            proxy.AddRequestHttpHeader(new RequestHttpHeader("Accept", MediaType));
            httpHeaders?.ForEach(proxy.AddRequestHttpHeader);

            foreach (var parameter in parameters ?? new List<RequestParameter>())
            {
                if (string.IsNullOrEmpty(parameter.Name))
                    proxy.AddRequestParameter(parameter.Value);
                else
                    proxy.AddQueryStringParameter(parameter.Name, parameter.Value);
            }
            return proxy;
        }

        private object ToResult(string body)
        {
            if (OutputType == RequestOutputType.Int && int.TryParse(body?.Trim(), out var number)) return number;
            return body;
        }

        private static string Describe(HttpStatusCode statusCode, string reasonPhrase)
        {
            return string.Format("{0} {1}", (int)statusCode, reasonPhrase);
        }
    }

    public class RequestParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public RequestParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class RequestEventArgs : EventArgs
    {
        /// <summary>
        /// The reply (see Request.RequestOutputType); for a failure status, the reply text.
        /// </summary>
        public object Result { get; set; }
        public Exception Exception { get; set; }
        public string ErrorDescription { get; set; }
    }
}
