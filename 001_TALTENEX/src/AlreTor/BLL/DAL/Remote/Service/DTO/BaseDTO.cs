/*
 * Base for data objects that load from or post to a remote service. Subclasses and callers set
 * serviceMethod, outputFormat, outputType, parameters and headers, then call Fetch or Post, and
 * each call builds a Request from that shared state. On success the reply text goes to the virtual
 * ParseJson or ParseXml according to the format. Transport failures go through RaiseOnFailure,
 * which records an ErrorInfo and notifies OnFailure. The request handlers here never raise
 * OnComplete themselves, so a parse override must call a RaiseOnComplete overload before listeners
 * hear of success. RunGetRequest and RunPostRequest skip parsing and hand the raw result or error
 * to caller-supplied actions.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Xml.Linq;
using System.Xml.Serialization;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using static AlreTor.BLL.DAL.Remote.Service.Request;
using AlreTor.BLL.ErrorHandling;

namespace AlreTor.BLL.DAL.Remote.Service.DTO
{
    public class BaseDTO
    {
        /// <summary>
        /// Method name sent with each request. Fetch(ServiceInfo) fills it with "Get" plus the
        /// runtime type name when it is empty, while Post, RunPostRequest and PostToTest return
        /// without sending anything if it is empty.
        /// </summary>
        protected string serviceMethod;
        /// <summary>
        /// Cleared by every RaiseOnComplete and RaiseOnFailure overload; RaiseOnCancelled leaves it
        /// unchanged.
        /// </summary>
        protected bool running;
        protected XDocument xdoc;
        protected RequestOutputType outputType;
        protected ServiceOutputFormat outputFormat;
        /// <summary>
        /// Created lazily by AddRequestParameter, so it stays null until the first add and Request
        /// then receives null; entries keep the order they were added in.
        /// </summary>
        protected List<RequestParameter> parameters;
        /// <summary>
        /// Created lazily by AddRequestHttpHeader, so it is null until the first header is added.
        /// </summary>
        protected List<RequestHttpHeader> httpHeaders;

        [XmlIgnore]
        [JsonIgnore]
        public string RawServiceResponse { get; protected set; } 

        [XmlIgnore]
        [JsonIgnore]
        public string RawServiceResponsePretty { get { 
            try { return xdoc.ToString(); } catch(Exception rrpE) { return String.Format("Could not read XDocument > Exception: {0}", rrpE.Message); }
        } }

        [XmlIgnore]
        [JsonIgnore]
        public ErrorInfo Error { get; protected set; }

        [XmlIgnore]
        [JsonIgnore]
        public bool IsTest { get; protected set; }

        [XmlIgnore]
        [JsonIgnore]
        public string AppServiceUrl { get { return Service.Url; } }

        [XmlIgnore]
        [JsonIgnore]
        public ServiceInfo Service { get { try { return IsTest ? ServiceInfo.DefaultTestService : ServiceInfo.DefaultService; } catch { return null; } } }


        /// <summary>
        /// The only property in this class without JsonIgnore, so Json.NET serialization includes
        /// it while the other base members are left out.
        /// </summary>
        [XmlIgnore]
        public List<string> DisplayTexts { get; protected set; }

        [XmlIgnore]
        [JsonIgnore]
        public string DtoID { get; protected set; }

        [XmlIgnore]
        [JsonIgnore]
        public bool IsMoreItem { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public string PayloadString { get; protected set; }

        [XmlIgnore]
        [JsonIgnore]
        public bool Completed { get; protected set;  }

        [XmlIgnore]
        [JsonIgnore]
        public bool Failed { get; protected set;  }

        [XmlIgnore]
        [JsonIgnore]
        public bool WebApi { get; protected set; }

        /// <summary>
        /// Gives each instance made this way a fresh GUID string as its id.
        /// </summary>
        public BaseDTO()
        {
            DtoID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Does not assign DtoID, and neither does the outputFormat constructor, so the id stays
        /// null until RefreshDtoID is called.
        /// </summary>
        public BaseDTO(bool webApi)
        {
            WebApi = webApi;
        }

        public BaseDTO(ServiceOutputFormat outputFormat)
        {
            this.outputFormat = outputFormat;
        }

        public event EventHandler<DtoEventArgs> OnComplete;

        /// <summary>
        /// Resets Error to a fresh ErrorInfo so an earlier failure no longer shows, and clears
        /// running before any listener is called.
        /// </summary>
        protected void RaiseOnComplete()
        {
            Error = new ErrorInfo();

            running = false;
            if (OnComplete != null)
            {
                OnComplete(this, new DtoEventArgs() { EventName = EventName.OnComplete });
            }
        }

        /// <summary>
        /// Same as the parameterless overload, but also passes the status code and its name to
        /// listeners in the event args.
        /// </summary>
        protected void RaiseOnComplete(int statusCode, string statusCodeName)
        {
            Error = new ErrorInfo();

            running = false;
            if (OnComplete != null)
            {
                OnComplete(this, new DtoEventArgs(statusCode, statusCodeName) { EventName = EventName.OnComplete });
            }
        }

        /// <summary>
        /// Same as the parameterless overload, but also passes dbReturn to listeners in the event
        /// args.
        /// </summary>
        protected void RaiseOnComplete(DBReturnDTO dbReturn)
        {
            Error = new ErrorInfo();

            running = false;
            if (OnComplete != null)
            {
                OnComplete(this, new DtoEventArgs(dbReturn) { EventName = EventName.OnComplete });
            }
        }


        public event EventHandler<DtoEventArgs> OnFailure;

        /// <summary>
        /// Error gets ex wrapped in an outer exception with the message "DTO Exception", while
        /// listeners receive the unwrapped ex.
        /// </summary>
        protected void RaiseOnFailure(Exception ex)
        {
            Error = new ErrorInfo(new Exception("DTO Exception", ex));

            running = false;
            if (OnFailure != null)
            {
                OnFailure(this, new DtoEventArgs(ex) { EventName = EventName.OnFailure });
            }
        }

        /// <summary>
        /// Error's outer exception carries errorDescription. Every request failure handler in this
        /// class reports through this overload.
        /// </summary>
        protected void RaiseOnFailure(Exception ex, string errorDescription)
        {
            Error = new ErrorInfo(new Exception(errorDescription, ex));

            running = false;
            if (OnFailure != null)
            {
                OnFailure(this, new DtoEventArgs(ex, errorDescription) { EventName = EventName.OnFailure });
            }
        }

        /// <summary>
        /// Used for failures without an exception; Error wraps a new exception built from the text.
        /// </summary>
        protected void RaiseOnFailure(string errorDescription)
        {
            Error = new ErrorInfo(new Exception(errorDescription));

            running = false;
            if (OnFailure != null)
            {
                OnFailure(this, new DtoEventArgs(errorDescription) { EventName = EventName.OnFailure });
            }        
        }

        /// <summary>
        /// Unlike the other failure overloads, this one sets Failed, leaves Error untouched and
        /// notifies OnComplete subscribers, not OnFailure, with EventName set to OnFailure.
        /// OnComplete handlers must check EventName to tell the two cases apart.
        /// </summary>
        protected void RaiseOnFailure(DBReturnDTO dbReturn)
        {
            Failed = true;
            running = false;
            if (OnComplete != null)
            {
                OnComplete(this, new DtoEventArgs(dbReturn) { EventName = EventName.OnFailure });
            }
        }

        /// <summary>
        /// Signals cancellation through OnComplete with a DBReturn whose Value is -100, the same
        /// value DBReturnDTO.FromException uses. Running and Error are left as they were.
        /// </summary>
        protected void RaiseOnCancelled()
        {
            if (OnComplete != null)
            {
                OnComplete(this, new DtoEventArgs() { EventName = EventName.OnComplete, DBReturn = new DBReturnDTO() { Value = -100 } });
            }
        }
         
        protected UriParameterStyle uriStyle = UriParameterStyle.Rest;

        /// <summary>
        /// Appends in call order, creating the list on first use.
        /// </summary>
        public void AddRequestParameter(RequestParameter parameter)
        {
            if (parameters == null)
            {
                parameters = new List<RequestParameter>();
            }
            parameters.Add(parameter);
        }

        public void AddRequestParameter(string name, string value)
        {
            AddRequestParameter(new RequestParameter(name, value));
        }

        /// <summary>
        /// Adds a parameter with an empty name. The int, long and bool overloads below do the same
        /// after calling ToString, so true is sent as "True".
        /// </summary>
        public void AddRequestParameter(string value)
        {
            AddRequestParameter(new RequestParameter(string.Empty, value));
        }

        public void AddRequestParameter(string name, int value)
        {
            AddRequestParameter(new RequestParameter(name,value.ToString()));
        }

        public void AddRequestParameter(int value)
        {
            AddRequestParameter(new RequestParameter(string.Empty, value.ToString()));
        }

        public void AddRequestParameter(long value)
        {
            AddRequestParameter(new RequestParameter(string.Empty, value.ToString()));
        }

        public void AddRequestParameter(bool value)
        {
            AddRequestParameter(new RequestParameter(string.Empty, value.ToString()));
        }

        /// <summary>
        /// Replaces the list with an empty one rather than null, so Request then receives an empty
        /// list instead of null.
        /// </summary>
        public void ClearRequestParameters()
        {
            parameters = new List<RequestParameter>();
        }

        public void AddRequestHttpHeader(RequestHttpHeader header)
        {
            if (httpHeaders == null)
            {
                httpHeaders = new List<RequestHttpHeader>();
            }
            httpHeaders.Add(header);
        }

        public void AddRequestHttpHeader(string name, string value)
        {
            AddRequestHttpHeader(new RequestHttpHeader(name, value));
        }

        /// <summary>
        /// Assigns a new GUID, which also gives an id to instances built with a constructor that
        /// sets none.
        /// </summary>
        public void RefreshDtoID()
        {
            DtoID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Goes through Service, so IsTest decides between the test and default service.
        /// </summary>
        public void Fetch()
        {
            Fetch(Service);
        }

        public void Fetch(ServiceInfo service)
        {
            // Derives the method name from the runtime type and stores it, so later calls reuse
            // it. For example, a subclass named OrderDTO would call GetOrderDTO.
            if (string.IsNullOrEmpty(serviceMethod))
            {
                serviceMethod = string.Format("Get{0}", GetType().Name);
            }

            // The request asks for the format in the outputFormat field, and the reply is parsed
            // according to that same field.
            Request request = new Request(service, serviceMethod, outputFormat, outputType, parameters, httpHeaders);
            request.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e)
            {
                // Formats other than Json and Xml leave the reply unparsed, and this path then
                // raises no event.
                switch (outputFormat)
                {
                    case ServiceOutputFormat.Json:
                        ParseJson(rc_e.Result.ToString());
                        break;
                    case ServiceOutputFormat.Xml:
                        ParseXml(rc_e.Result.ToString());
                        break;
                }

            };

            request.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e)
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };

            request.Run();
        }

        /// <summary>
        /// Sends an empty method name, the String output type and no parameters or headers. It
        /// parses according to the outputFormat argument, which hides the field of the same name.
        /// </summary>
        public void Fetch(ServiceInfo service, ServiceOutputFormat outputFormat)
        {
            Request request = new Request(service, "", outputFormat, RequestOutputType.String, null, null);
            request.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e)
            {
                switch (outputFormat)
                {
                    case ServiceOutputFormat.Json:
                        ParseJson(rc_e.Result.ToString());
                        break;
                    case ServiceOutputFormat.Xml:
                        ParseXml(rc_e.Result.ToString());
                        break;
                }

            };

            request.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e)
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };

            request.Run();
        }

        public void Post(String payload)
        {
            Post(payload, Service);
        }

        /// <summary>
        /// Unlike Fetch, this does not derive a method name: with serviceMethod empty it returns at
        /// once and no event is raised. Parameters and headers are not passed; the payload is the
        /// whole body.
        /// </summary>
        public void Post(String payload, ServiceInfo service)
        {
            if (string.IsNullOrEmpty(serviceMethod))
                return;

            Request request = new Request(service, serviceMethod, outputFormat, outputType);
            request.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e)
            {
                string json = rc_e.Result.ToString();
                // Writes every raw reply to the console before it is parsed.
                Console.WriteLine("BaseDTO.Post response:{0}{1}", Environment.NewLine, json);

                switch (outputFormat)
                {
                    case ServiceOutputFormat.Json:
                        ParseJson(json);
                        break;
                    case ServiceOutputFormat.Xml:
                        ParseXml(json);
                        break;
                }
            };

            request.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e)
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };

            request.RunPost(payload);

        }


        [Obsolete("Temporarely implmented fra JALLALIX app")]
        public void FetchByMethod(string method)
        { 
        
        }
        
        [Obsolete("Temporarely implmented fra JALLALIX app")]
        protected void GenerateServiceMethodName()
        {
            if (string.IsNullOrEmpty(serviceMethod))
            {
                serviceMethod = string.Format("Get{0}", GetType().Name);
            }
        }
        
        /// <summary>
        /// Always asks for Xml format, Int output type and Rest URI style, whatever outputFormat,
        /// outputType and uriStyle hold. The reply goes as a string to completeAction, and neither
        /// ParseXml nor RawServiceResponse is touched. serviceMethod is used as it stands and is
        /// not derived here when empty.
        /// </summary>
        protected void RunGetRequest(Action<string> completeAction, Action<Exception, string> failureAction)
        {
            Request request = new Request(Service, serviceMethod, ServiceOutputFormat.Xml, RequestOutputType.Int, parameters, httpHeaders)
            {
                UriStyle = UriParameterStyle.Rest
            };

            request.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e)
            {
                completeAction(rc_e.Result.ToString());
            };

            request.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e)
            {
                failureAction(rf_e.Exception, rf_e.ErrorDescription);
            };

            request.Run();
        }

        /// <summary>
        /// Returns without calling either action when serviceMethod is empty, so the caller gets no
        /// callback at all.
        /// </summary>
        protected void RunPostRequest(string payload, Action<string> completeAction, Action<Exception, string> failureAction)
        {
            if (string.IsNullOrEmpty(serviceMethod))
                return;

            Request request = new Request(Service, serviceMethod, outputFormat, outputType);

            request.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e)
            {
                completeAction(rc_e.Result.ToString());
            };

            request.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e)
            {
                failureAction(rf_e.Exception, rf_e.ErrorDescription);
            };

            request.RunPost(payload);
        } 

        protected virtual void ParseResponse(string serviceResponse)
        {
            RawServiceResponse = serviceResponse;
        }

        /// <summary>
        /// The base versions only keep the reply in RawServiceResponse. An override that fills the
        /// subclass's fields must call a RaiseOnComplete or RaiseOnFailure overload, or no listener
        /// is notified.
        /// </summary>
        protected virtual void ParseXml(string serviceResponse)
        {
            RawServiceResponse = serviceResponse;
        }

        protected virtual void ParseJson(string serviceResponse)
        {
            RawServiceResponse = serviceResponse;
        }

        /// <summary>
        /// Sets IsTest from Global.IsDev, which changes what Service and AppServiceUrl return
        /// afterwards. The request itself goes to the serviceInfo argument, with serviceUrl passed
        /// in the method position and Json as the format. The reply is still parsed according to
        /// the outputFormat field.
        /// </summary>
        [Obsolete("Temporarely implmented fra JALLALIX app")]
        public void PostToTest(ServiceInfo serviceInfo, String payload, string serviceUrl)
        {
            if (string.IsNullOrEmpty(serviceMethod))
                return;

            IsTest = Global.IsDev;

            Request request = new Request(serviceInfo, serviceUrl, ServiceOutputFormat.Json, outputType);
           request.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e)
            {
                string json = rc_e.Result.ToString();
                Console.WriteLine("BaseDTO.Post response:{0}{1}", Environment.NewLine, json);

                switch (outputFormat)
                {
                    case ServiceOutputFormat.Json:
                        ParseJson(json);
                        break;
                    case ServiceOutputFormat.Xml:
                        ParseXml(json);
                        break;
                }
            };

            request.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e)
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };

            request.RunPost(payload);

        }

        /// <summary>
        /// Overwrites serviceMethod with method, so later Fetch and Post calls on this instance use
        /// it too. Unlike RunPostRequest, there is no check for an empty name.
        /// </summary>
        [Obsolete("Temporarely implmented fra JALLALIX app")]
        protected void RunPostRequestTest(ServiceInfo serviceInfo, string payload, string method, Action<string> completeAction, Action<Exception, string> failureAction)
        {
            serviceMethod = method;
            IsTest = Global.IsDev;

            Request request = new Request(serviceInfo, serviceMethod, outputFormat, outputType);

            {
                request.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e) { completeAction(rc_e.Result.ToString()); };
                request.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e) { failureAction(rf_e.Exception, rf_e.ErrorDescription); };
            }

            request.RunPost(payload);
        } 

        /// <summary>
        /// Values placed in DtoEventArgs.EventName, so one handler can tell completion from
        /// failure.
        /// </summary>
        public static class EventName
        {
            public const string OnComplete = "OnComplete";
            public const string OnFailure = "OnFailure";
        }
    }
}
