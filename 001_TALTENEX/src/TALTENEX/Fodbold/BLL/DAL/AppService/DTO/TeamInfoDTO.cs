/*
 * Holds a team's club, pool, row, kit, stadium and contact details, filled from an XML response.
 * An instance can fetch itself: Get queues the request, the success callback hands the raw text to
 * ParseXml, and ParseXml reports the outcome through RaiseOnComplete or RaiseOnFailure. The static
 * Parse, ParseList and GetList routes return ServiceResult or List values instead and raise
 * nothing. Every route ends in ParseItemXElement, which copies child elements into the properties
 * one by one.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// serviceMethod, xdoc, IsTest, AddRequestParameter, RunGetRequest and the Raise methods used
    /// below all come from BaseDTO.
    /// </summary>
    public class TeamInfoDTO : BaseDTO
    {
        public int ClubID { get; set; }
        public string ClubName { get; set; }
        public string Logo { get; set; }
        public string LogoExt { get; set; }
        public string Name { get; set; }
        public int PoolID { get; set; }
        public string PoolName { get; set; }
        public int RowID { get; set; }
        public string RowName { get; set; }
        public string Shirt1 { get; set; }
        public string Shirt2 { get; set; }
        public string Shorts1 { get; set; }
        public string Shorts2 { get; set; }
        public string Socks1 { get; set; }
        public string Socks2 { get; set; }
        public string StadiumAddress { get; set; }
        public string StadiumCity { get; set; }
        public int StadiumID { get; set; }
        public string StadiumMobile { get; set; }
        public string StadiumName { get; set; }
        public string StadiumTelephone1 { get; set; }
        public string StadiumTelephone2 { get; set; }
        public string StadiumZip { get; set; }
        public double StadiumLatitude { get; set; }
        public double StadiumLongitude { get; set; }
        public string TeamAddress { get; set; }
        public string TeamCity { get; set; }
        public string TeamContactEmail { get; set; }
        public string TeamContactFax { get; set; }
        public string TeamContactName { get; set; }
        public string TeamDispensation { get; set; }
        public string TeamFax { get; set; }
        public string TeamHomepage { get; set; }
        public int TeamID { get; set; }
        public string TeamLocalCity { get; set; }
        public string TeamPromotionBan { get; set; }
        public string TeamTelephone1 { get; set; }
        public string TeamZip { get; set; }
        /// <summary>
        /// ParseItemXElement always assigns this, even when the TeamStatistics element is absent;
        /// in that case the constructor receives null.
        /// </summary>
        public TeamStatisticsDTO TeamStatistics { get; set; }
        /// <summary>
        /// Stays null on a new instance unless the response carries a non-empty TeamClothes
        /// element.
        /// </summary>
        public TeamClothesDTO TeamClothes { get; set; }

        /// <summary>
        /// Only this constructor sets IsTest, from the team test setting; GetSingle and Parse build
        /// through it, so their results carry that flag.
        /// </summary>
        public TeamInfoDTO()
        {
            IsTest = TALTENEX.Fodbold.BLL.DAL.AppService.Config.Test.Team;
        }

        /// <summary>
        /// Sets no IsTest value and discards ParseItemXElement's success flag, so a failed parse
        /// leaves a partly filled object rather than an error.
        /// </summary>
        public TeamInfoDTO(XElement xe)
        {
            ParseItemXElement(xe);
        }

        /// <summary>
        /// Results arrive through the callbacks below, not as a return value. The two parameters
        /// are unnamed, so their order, teamId then poolId, is what tells them apart in the
        /// request.
        /// </summary>
        public void Get(int teamId, int poolId)
        {
            serviceMethod = "GetTeamInfo";
            AddRequestParameter(teamId);
            AddRequestParameter(poolId);

            RunGetRequest(serviceResponse =>
            {
                // On success the raw response text goes to ParseXml, which raises completion or
                // failure itself.
                ParseXml(serviceResponse);
            }, (ex, description) =>
            {
                RaiseOnFailure(ex, description);
            });
        }

        protected override void ParseXml(string serviceResponse)
        {
            // Base handling runs first; the response is then parsed again here and the document is
            // kept in xdoc.
            base.ParseXml(serviceResponse);
            try
            {
                xdoc = XDocument.Parse(serviceResponse);
                // The stripped root is treated as the team element itself, not searched for
                // TeamInfo children.
                var node = xdoc.Root.StripNameSpaces();

                // ParseItemXElement swallows its own exceptions, so a false here is the only sign
                // that a field read failed.
                if (ParseItemXElement(node))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception ex)
            {
                // Catches malformed XML from XDocument.Parse and also any exception thrown while
                // RaiseOnComplete runs, reporting both as a parsing error.
                RaiseOnFailure(ex, "Parsing error");
            }
        }

        public bool ParseItemXElement(XElement xe)
        {
            // Fields are assigned in sequence. If one read throws, the earlier fields keep their
            // new values, the later ones keep their old values, and the method returns false.
            try
            {
                ClubID = xe.Element("ClubID").GetInt(0);
                ClubName = xe.Element("ClubName").GetString("");
                Logo = xe.Element("Logo").GetString("");
                LogoExt = xe.Element("LogoExt").GetString("");
                Name = xe.Element("Name").GetString("");
                PoolID = xe.Element("PoolID").GetInt(0);
                PoolName = xe.Element("PoolName").GetString("");
                RowID = xe.Element("RowID").GetInt(0);
                RowName = xe.Element("RowName").GetString("");
                Shirt1 = xe.Element("Shirt1").GetString("");
                Shirt2 = xe.Element("Shirt2").GetString("");
                Shorts1 = xe.Element("Shorts1").GetString("");
                Shorts2 = xe.Element("Shorts2").GetString("");
                Socks1 = xe.Element("Socks1").GetString("");
                Socks2 = xe.Element("Socks2").GetString("");
                // Element lookups match names exactly; this one reads StadiumAdress, which is
                // spelled differently from the property.
                StadiumAddress = xe.Element("StadiumAdress").GetString("");
                StadiumCity = xe.Element("StadiumCity").GetString("");
                StadiumID = xe.Element("StadiumID").GetInt(0);
                StadiumMobile = xe.Element("StadiumMobile").GetString("");
                StadiumName = xe.Element("StadiumName").GetString("");
                StadiumTelephone1 = xe.Element("StadiumTelephone1").GetString("");
                StadiumTelephone2 = xe.Element("StadiumTelephone2").GetString("");
                StadiumZip = xe.Element("StadiumZip").GetString("");
                StadiumLatitude = xe.Element("StadiumLatitude").GetDouble(0.0);
                StadiumLongitude = xe.Element("StadiumLongitude").GetDouble(0.0);
                TeamAddress = xe.Element("TeamAddress").GetString("");
                TeamCity = xe.Element("TeamCity").GetString("");
                TeamContactEmail = xe.Element("TeamContactEmail").GetString("");
                TeamContactFax = xe.Element("TeamContactFax").GetString("");
                TeamContactName = xe.Element("TeamContactName").GetString("");
                TeamDispensation = xe.Element("TeamDispensation").GetString("");
                TeamFax = xe.Element("TeamFax").GetString("");
                TeamHomepage = xe.Element("TeamHomepage").GetString("");
                TeamID = xe.Element("TeamID").GetInt(0);
                TeamLocalCity = xe.Element("TeamLocalCity").GetString("");
                TeamPromotionBan = xe.Element("TeamPromotionBan").GetString("");
                TeamTelephone1 = xe.Element("TeamTelephone1").GetString("");
                TeamZip = xe.Element("TeamZip").GetString("");
                this.TeamStatistics = new TeamStatisticsDTO(xe.Element("TeamStatistics"));
                var teamClothesxml = xe.Element("TeamClothes");
                // XElement.IsEmpty is true only for a self-closing element such as <TeamClothes/>.
                // An element with open and close tags but no content still passes this check and
                // is parsed.
                if (teamClothesxml != null && !teamClothesxml.IsEmpty)
                {
                    this.TeamClothes = new TeamClothesDTO(xe.Element("TeamClothes"));
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Gives a failed result only when the XML itself cannot be parsed. If GetList fails it
        /// returns null, and that null is wrapped as it is.
        /// </summary>
        public static ServiceResult<TeamInfoDTO> ParseList(string xml)
        {
            try
            {         
                 var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                return new ServiceResult<TeamInfoDTO>(GetList(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<TeamInfoDTO>(false, ex);
            }
        }

        /// <summary>
        /// Ignores the success flag of ParseItemXElement, so a partly parsed team is returned; null
        /// comes back only if construction throws.
        /// </summary>
        public static TeamInfoDTO GetSingle(XElement xe)
        {
            try
            {
                var i = new TeamInfoDTO();
                i.ParseItemXElement(xe);
                return i;
            }
            catch 
            {

                return null;
            }
        }

        /// <summary>
        /// Descendants searches every depth below the root, so nested TeamInfo elements are
        /// collected too, in document order.
        /// </summary>
        public static List<TeamInfoDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<TeamInfoDTO>();
                foreach (var item in xe.Descendants("TeamInfo"))
                {
                    list.Add(GetSingle(item));
                }
                return list;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Expects the root itself to be the team element, unlike ParseList, which searches for
        /// TeamInfo elements; a field failure yields a ServiceResponseParseException result.
        /// </summary>
        public static ServiceResult<TeamInfoDTO> Parse(string xml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();

                var result = new TeamInfoDTO();
                if (result.ParseItemXElement(xe))
                {
                    return new ServiceResult<TeamInfoDTO>(result);
                }
                else
                {
                    return new ServiceResult<TeamInfoDTO>(false, new ServiceResponseParseException());
                }
            }
            catch (Exception ex)
            {
                return new ServiceResult<TeamInfoDTO>(false, ex);
            }
        }
    }
}
