/*
 * Fetches and holds the details of one refereed match: its referees, both teams' clothing, the
 * stadium comment, the confirm and remove flags, the confirmation time and an optional score.
 * GetRefMatchInfo builds a POST payload from the match, pool, row and team ids plus the optional
 * organizer clubs and stadium. RunPostRequest then calls back into ParseXml on success or
 * RaiseOnFailure on error. ParseXml parses the response and hands its root to ParseXElement, and
 * raises completion only when that returns true. The static Parse reads a response string into a
 * new instance directly and raises no events.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using Newtonsoft.Json;
using Plugin.Connectivity.Abstractions;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class RefMatchInfoDTO : BaseDTO
    {
        public List<RefMatchRefereeDTO> Referees { get; set; }
        public TeamClothesDTO HomeClothes { get; set; }
        public TeamClothesDTO AwayClothes { get; set; }
        /// <summary>
        /// A public field rather than a property, assigned only at the end of a successful clothes
        /// parse in ParseXElement.
        /// </summary>
        public TeamClothesDTO TeamClothes;
        public StadiumCommentDTO StadiumComment { get; set; }
        public bool ShowConfirmButton { get; set; }
        public bool ShowRemoveButton { get; set; }
        public DateTime MatchConfirmed { get; set; }
        public int? HomeScore { get; set; }
        public int? AwayScore { get; set; }

        public List<RefMatchInfoDTO> ListOutput { get; set; }


        public RefMatchInfoDTO()
        {
            IsTest = Config.Test.Referee;
        }

        public RefMatchInfoDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        public void GetRefMatchInfo(int matchId, int poolId, int rowId, int homeTeamId, int awayTeamId, int stadiumId)
        {
            // Passes null for both organizer clubs, so neither goes into the payload.
            GetRefMatchInfo(matchId, poolId, rowId, homeTeamId, awayTeamId, stadiumId, null, null);
        }

        public void GetRefMatchInfo(int matchId, int poolId, int rowId, int homeTeamId, int awayTeamId, int stadiumId, int? orgHomeClubId, int? orgAwayClubId)
        {
            serviceMethod = "GetRefMatchInfo";

            PostPayload postPayload = new PostPayload();
            postPayload.AddItem("Match", matchId);
            postPayload.AddItem("Pool", poolId);
            postPayload.AddItem("Row", rowId);
            postPayload.AddItem("HomeTeam", homeTeamId);
            postPayload.AddItem("AwayTeam", awayTeamId);
            // Organizer club ids are sent only when given, so the service sees no element at all
            // rather than a zero.
            if (orgHomeClubId.HasValue)
            {
                postPayload.AddItem("OrgHomeClub", orgHomeClubId.Value);
            }
            if (orgAwayClubId.HasValue)
            {
                postPayload.AddItem("OrgAwayClub", orgAwayClubId.Value);
            }
            // The stadium id goes into the payload only when it is positive; for example, 0 or -1
            // leaves the Stadium element out.
            if (stadiumId > 0)
            {
                postPayload.AddItem("Stadium", stadiumId);
            }

            string postXml = postPayload.ToXml();
            Console.WriteLine($"POST PAYLOAD: {Environment.NewLine}{postXml}");
            // On success the response goes to this class's ParseXml; on error the exception and
            // its description go to RaiseOnFailure.
            RunPostRequest(postXml, 
                (serviceResponse) => {
                    ParseXml(serviceResponse);
                },
                (ex, des) => {
                    RaiseOnFailure(ex, des);
                }
            );
        }

        public bool ParseXElement(XElement xe)
        {
            try
            {
                Referees = RefMatchRefereeDTO.GetList(xe.Element("lReferee"));
                HomeClothes = new TeamClothesDTO(xe.Element("HomeClothes"));
                AwayClothes = new TeamClothesDTO(xe.Element("AwayClothes"));
                StadiumComment = StadiumCommentDTO.GetSingle(xe.Element("StadiumComment"));
                ShowConfirmButton = xe.Element("ShowConfirmButton").GetBoolean();
                ShowRemoveButton = xe.Element("ShowRemoveButton").GetBoolean();
                MatchConfirmed = xe.Element("MatchConfirmed").GetDateTime();

                // Each team's kit comes from that team's Home fields: the away side uses
                // AwayClothes.HomeShirt, HomeTrousers and HomeSocks. A null HomeClothes or
                // AwayClothes throws here, and the outer catch turns that into false.
                this.TeamClothes = new TeamClothesDTO(HomeClothes.HomeShirt, HomeClothes.HomeTrousers, HomeClothes.HomeSocks, AwayClothes.HomeShirt, AwayClothes.HomeTrousers, AwayClothes.HomeSocks);
                // The scores have their own try, so an exception while reading them leaves
                // HomeScore and AwayScore unchanged but the parse still returns true.
                try
                {
                    HomeScore = xe.Element("HomeScore").GetNullableInt();
                    AwayScore = xe.Element("AwayScore").GetNullableInt();
                }
                catch (Exception) { }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Declared with new rather than override, so calls made through a BaseDTO reference reach
        /// the base method; only the request callback above reaches this one.
        /// </summary>
        new void ParseXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);
                if (ParseXElement(xdoc.Root.StripNameSpaces(true)))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception)
            {
                RaiseOnFailure("Parsing error");
            }
        }

        /// <summary>
        /// XDocument.Parse sits outside the try, so malformed XML throws to the caller, while a
        /// failed element parse returns null.
        /// </summary>
        public static RefMatchInfoDTO Parse(string response)
        {
            XElement root = XDocument.Parse(response).Root.StripNameSpaces();
            try
            {
                RefMatchInfoDTO dto = new RefMatchInfoDTO();
                if (dto.ParseXElement(root))
                {
                    return dto;
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
