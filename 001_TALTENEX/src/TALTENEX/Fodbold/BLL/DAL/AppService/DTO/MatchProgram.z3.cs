// Fetch of the matches of the user's teams by user id, shaped like FetchMatchesByMyTeams_.
using AlreTor.BLL.DAL.Remote.Service;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public partial class MatchProgram
    {
        public void FetchMatchesMyTeamsByUser(string userId, DateTime startDate, DateTime endDate, int type)
        {
            serviceMethod = "GetMyTeamMatchesByUser";

            AddRequestParameter(userId);
            AddRequestParameter(startDate.Ticks);
            AddRequestParameter(endDate.Ticks);
            AddRequestParameter(type);

            Request rc = new Request(
                this.Service, this.serviceMethod, Request.ServiceOutputFormat.Xml, this.outputType,
                this.parameters, this.httpHeaders);
            rc.OnComplete += (rc_sender, rc_e) =>
            {
                switch (this.outputFormat)
                {
                    case Request.ServiceOutputFormat.Xml:
                        this.ParseXml(rc_e.Result.ToString());
                        break;
                    case Request.ServiceOutputFormat.Json:
                        this.ParseJson(rc_e.Result.ToString());
                        break;
                }
            };
            rc.OnFailure += (rf_sender, rf_e) =>
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };
            rc.Run();
        }
    }
}
