/*
 * Requests a match check from GetMatchCheckApp by GET with the match, device and user ids. The XML
 * reply is parsed into a DBReturnDTO stored in DBReturnOutput, and completion is raised only after
 * that property is set. The class also holds a direct Request path that reads an integer reply
 * into Result.
 */
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Xml.Linq;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchCheckDTO : BaseDTO
    {
	    public MatchCheckDTO()
	    {           
            this.IsTest = Config.Test.MatchReport;
	    }

        public int Result { get; private set; }

        public DBReturnDTO DBReturnOutput { get; private set; }

        public void Get(string matchId, int deviceId, int userId)
        {
            serviceMethod = "GetMatchCheckApp";
            // Clears earlier parameters so that the three positional values are sent in order
            // matchId, deviceId, userId.
            ClearRequestParameters();
            AddRequestParameter(matchId);
            AddRequestParameter(deviceId.ToString());
            AddRequestParameter(userId.ToString());
            RunGetRequest(serviceResponse => ParseDBReturnResponse(serviceResponse), (ex, des) => { RaiseOnFailure(ex, des); });
        }

        /// <summary>
        /// Builds a REST-style Request from the instance's service, method, parameters and headers.
        /// On completion, the reply is parsed only when outputFormat is Xml, yet RaiseOnComplete
        /// fires either way, so with another format Result keeps its earlier value.
        /// </summary>
        private void RunIntQueryRequest()
        {
            Request req = new Request(
              this.Service, 
              this.serviceMethod, 
              Request.ServiceOutputFormat.Xml, 
              Request.RequestOutputType.Int, 
              this.parameters, 
              this.httpHeaders) { UriStyle = Request.UriParameterStyle.Rest };
            req.OnComplete += new EventHandler<RequestEventArgs>((rc_sender, rc_e) =>
            {
                if (this.outputFormat == Request.ServiceOutputFormat.Xml)
                {
                    ParseIntQueryResultXml(rc_e.Result.ToString());
                }
                RaiseOnComplete();
            });
            req.OnFailure += new EventHandler<RequestEventArgs>((rf_sender, rf_e) =>
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            });
            req.Run();
        }

        private void ParseIntQueryResultXml(string serviceResponse)
        {
            this.xdoc = XDocument.Parse(serviceResponse);
            var root = xdoc.Root.StripNameSpaces();
            // root.Value is the joined text under the root and is converted with ToInt.
            Result = root.Value.ToInt();
        }

        /// <summary>
        /// A parse exception, or one escaping RaiseOnComplete, is reported as "Parsing error".
        /// </summary>
        private void ParseDBReturnResponse(string serviceResponse)
        {
            try
            {
                this.ParseXml(serviceResponse);

                this.xdoc = XDocument.Parse(serviceResponse);
                var root = xdoc.Root.StripNameSpaces();

                DBReturnOutput = new DBReturnDTO(root);

                RaiseOnComplete();
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }
    }
}
