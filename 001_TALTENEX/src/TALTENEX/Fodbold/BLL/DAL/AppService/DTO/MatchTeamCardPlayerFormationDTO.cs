/*
 * Maps XML that places a match team card player in a formation into
 * MatchTeamCardPlayerFormationDTO objects, each holding the player and a formation number.
 * ParseSingle and ParseList parse the string, strip namespaces and delegate to GetSingle or
 * GetList. If parsing throws, they return a failed ServiceResult that carries the exception. One
 * ParseList overload also returns the namespace-stripped document. GetList passes each
 * MatchTeamCardPlayerFormation element to GetSingle, and MatchTeamCardFormationDTO uses this
 * GetList for its lPlayerFormation element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchTeamCardPlayerFormationDTO : BaseDTO
    {
        public int Id { get; set; }

        public MatchTeamCardPlayerDTO MatchTeamCardPlayer { get; set; }

        public int FormationNumber { get; set; }

        #region Standard Methods

        public static ServiceResult<MatchTeamCardPlayerFormationDTO> ParseSingle(string xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                return new ServiceResult<MatchTeamCardPlayerFormationDTO>(GetSingle(e));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchTeamCardPlayerFormationDTO>(false, ex);
            }
        }

        public static ServiceResult<MatchTeamCardPlayerFormationDTO> ParseList(string xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                return new ServiceResult<MatchTeamCardPlayerFormationDTO>(GetList(e));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchTeamCardPlayerFormationDTO>(false, ex);
            }
        }

        public static ServiceResult<MatchTeamCardPlayerFormationDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                // Returns the document that owns the stripped root so the caller can reuse it; the
                // catch assigns null because out parameters must be set on every path.
                cleanedXml = e.Document;

                return new ServiceResult<MatchTeamCardPlayerFormationDTO>(GetList(e));
            }
            catch (Exception ex)
            {
                cleanedXml = null;

                return new ServiceResult<MatchTeamCardPlayerFormationDTO>(false, ex);
            }
        }

        public static MatchTeamCardPlayerFormationDTO GetSingle(XContainer xc)
        {
            try
            {
                // The player is built by MatchTeamCardPlayerDTO's XElement constructor, which
                // ignores ParseItemXElement's result. A player element that fails part way still
                // yields a player object with partial fields here, not null.
                return new MatchTeamCardPlayerFormationDTO()
                {
                    Id = xc.Element("Id").GetInt(),
                    MatchTeamCardPlayer = new MatchTeamCardPlayerDTO(xc.Element("MatchTeamCardPlayer")),
                    FormationNumber = xc.Element("FormationNumber").GetInt()
                };
            }
            catch
            {
                return null;
            }
        }

        public static List<MatchTeamCardPlayerFormationDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<MatchTeamCardPlayerFormationDTO>();

                // A failing element adds a null entry, and same-named elements nested at any depth
                // are picked up as well.
                foreach (var x in xe.Descendants("MatchTeamCardPlayerFormation"))
                {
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
