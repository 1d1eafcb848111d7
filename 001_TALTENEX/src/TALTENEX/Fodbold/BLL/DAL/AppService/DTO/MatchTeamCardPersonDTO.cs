/*
 * Turns XML describing a person on a match team card into MatchTeamCardPersonDTO objects: the
 * person, an assignment name and an optional booking id. The class is marked for Newtonsoft.Json
 * serialization. ParseSingle and ParseList parse the string, strip namespaces and delegate to
 * GetSingle or GetList. When parsing throws, they return a failed ServiceResult that carries the
 * exception. GetList feeds every MatchTeamCardPerson element, at any depth, to GetSingle, which
 * returns null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

using Formatting = Newtonsoft.Json.Formatting;
using JsonProperty = Newtonsoft.Json.JsonPropertyAttribute;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [Newtonsoft.Json.JsonObject]
    public class MatchTeamCardPersonDTO
    {
        public int Id { get; set; }

        public PersonDTO Person { get; set; }

        public string AssignmentName { get; set; }

        public int? BookingId { get; set; }

        #region Standard Methods

        public static ServiceResult<MatchTeamCardPersonDTO> ParseSingle(string xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                return new ServiceResult<MatchTeamCardPersonDTO>(GetSingle(e));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchTeamCardPersonDTO>(false, ex);
            }
        }

        public static ServiceResult<MatchTeamCardPersonDTO> ParseList(string xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                return new ServiceResult<MatchTeamCardPersonDTO>(GetList(e));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchTeamCardPersonDTO>(false, ex);
            }
        }

        public static MatchTeamCardPersonDTO GetSingle(XContainer xc)
        {
            try
            {
                // All four values are set in one object initializer, so a failure reading any of
                // them loses the whole object and GetSingle returns null.
                return new MatchTeamCardPersonDTO()
                {
                    Id = xc.Element("Id").GetInt(),
                    Person = new PersonDTO(xc.Element("Person")),
                    AssignmentName = xc.Element("AssignmentName").GetString(),
                    BookingId = xc.Element("BookingId").GetNullableInt()

                };
            }
            catch
            {
                return null;
            }
        }

        public static List<MatchTeamCardPersonDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<MatchTeamCardPersonDTO>();

                foreach (var x in xe.Descendants("MatchTeamCardPerson"))
                {
                    // A person element that fails in GetSingle adds a null entry rather than being
                    // skipped.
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
