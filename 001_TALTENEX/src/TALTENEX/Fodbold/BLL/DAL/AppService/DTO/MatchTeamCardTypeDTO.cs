/*
 * Reads the rules of a match team card type from XML: the young-player minimum and its text, the
 * maximum number of officials, the IsABList flag, the young age, and whether substitute keepers
 * and dispensations are used. ParseSingle and ParseList parse and strip namespaces, then delegate
 * to GetSingle or GetList, and report parse exceptions as a failed ServiceResult. GetSingle
 * accepts only types with a positive Id and returns null otherwise or on any read error. The class
 * is marked for Newtonsoft.Json serialization.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class MatchTeamCardTypeDTO
    {
        public int Id { get; set; }

        public int? MinNoOfYoungPlayers { get; set; }

        public string MinNoOfYoungPlayersText { get; set; }

        public int? MaxNoOfficials { get; set; }

        public bool IsABList { get; set; }

        public int? YoungAge { get; set; }

        public bool UseSubstituteKeeper { get; set; }

        public bool UseDispensation { get; set; }

        #region Standard Methods

        public static ServiceResult<MatchTeamCardTypeDTO> ParseSingle(string xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                return new ServiceResult<MatchTeamCardTypeDTO>(GetSingle(e));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchTeamCardTypeDTO>(false, ex);
            }
        }

        public static ServiceResult<MatchTeamCardTypeDTO> ParseList(String xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                return new ServiceResult<MatchTeamCardTypeDTO>(GetList(e));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchTeamCardTypeDTO>(false, ex);
            }
        }

        public static MatchTeamCardTypeDTO GetSingle(XContainer xc)
        {
            try
            {
                var e = new MatchTeamCardTypeDTO();

                // Fields are set one after another on a local instance rather than in an
                // initializer, but an exception still discards it because the catch returns null.
                e.Id = xc.Element("Id").GetInt();
                e.MinNoOfYoungPlayers = xc.Element("MinNoOfYoungPlayers").GetNullableInt();
                e.MinNoOfYoungPlayersText = xc.Element("MinNoOfYoungPlayersText").GetString();
                e.MaxNoOfficials = xc.Element("MaxNoOfficials").GetNullableInt();
                e.IsABList = xc.Element("IsABList").GetBoolean();
                // YoungAge is read with GetNullableInt, so it stays null when the type has no
                // age limit.
                e.YoungAge = xc.Element("YoungAge").GetNullableInt();
                e.UseSubstituteKeeper = xc.Element("UseSubstituteKeeper").GetBoolean();
                e.UseDispensation = xc.Element("UseDispensation").GetBoolean();

                // An Id of 0 or below counts as no card type; an element with Id 0 gives null even
                // when every other field read fine.
                return (e.Id > 0 ? e : null);
            }
            catch
            {
                return null;
            }
        }

        public static List<MatchTeamCardTypeDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<MatchTeamCardTypeDTO>();

                foreach (var x in xe.Descendants("MatchTeamCardType"))
                {
                    // Null results, from an Id not above 0 or from a read error, are added as
                    // entries, so code that loops over the list must allow nulls.
                    list.Add(GetSingle(x));
                }

                return list;
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
