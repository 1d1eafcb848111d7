/*
 * Fetches a club's team-card details for one match row and asks the web API to mail a team card.
 * GetMatchTeamCardClubInfo posts ClubGUID and Row to a named service, reads the reply as XML and
 * fills a ClubInfo that it wraps in a ServiceResult. SendTeamCardAsMail puts its ids and the
 * device id on the query string of the MatchTeamCard controller call and parses the reply as a
 * DBReturnStatus. Both methods catch exceptions thrown inside them and return them as an
 * unsuccessful result.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static partial class MatchTeamCard
        {

            #region SQL

            public static async Task<ServiceResult<MatchTeamCardDTO.ClubInfo>> GetMatchTeamCardClubInfo(Guid clubGUID, int rowId)
            {
                try
                {
                    var proxy = new ServiceProxy<string>("GetMatchTeamCardClubInfo");
                    var payload = new PostPayload();
                    payload.AddItem("ClubGUID", clubGUID);
                    payload.AddItem("Row", rowId);

                    // XDocument.Parse throws on a reply that is not XML. That exception lands in
                    // the catch below and becomes the inner exception of the parse error.
                    var element = XDocument.Parse(await proxy.Post(payload)).Root.StripNameSpaces();
                    var parsed = new MatchTeamCardDTO.ClubInfo();

                    // If ParseItemXElement returns false, control falls through to the final
                    // return. That gives the same "Parsing error" result but with no inner
                    // exception, so callers can tell a rejected element from a thrown one.
                    if (parsed.ParseItemXElement(element))
                    {
                        return new ServiceResult<MatchTeamCardDTO.ClubInfo>(parsed);
                    }
                }
                catch (Exception ex)
                {
                    return new ServiceResult<MatchTeamCardDTO.ClubInfo>(false, new ServiceResponseParseException("Parsing error", ex));
                }

                return new ServiceResult<MatchTeamCardDTO.ClubInfo>(false, new ServiceResponseParseException("Parsing error"));
            }
            
            #endregion

            #region REST
            
            public static async Task<DBReturnStatus> SendTeamCardAsMail(int matchId, int poolId, long personId)
            {
                try
                {            
                    var service = new ServiceProxy<string>(ApiMethod("MatchTeamCard", "SendTeamCardAsMail"), Lib.TaltenexWebApi);
                    PostPayload payload = new PostPayload();
                    // All four values travel on the query string. The PostPayload posted below
                    // gets no items.
                    service.AddQueryStringParameter("matchId", matchId);
                    service.AddQueryStringParameter("poolId", poolId);
                    service.AddQueryStringParameter("personId", personId);
                    service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());
                    var json = await service.Post(payload);
                    Console.WriteLine(json);
                    var serviceResult = service.ParseResponse<DBReturnStatus>(json);
                    return serviceResult;
                    
                }
                catch(Exception ex)
                {
                    // Any failure, from building the call to parsing the reply, is turned into a
                    // DBReturnStatus rather than thrown.
                    return DBReturnStatus.FromException(ex);
                }             
    
            }
            
            #endregion
        }
    }
}
