/*
 * Builds formation data for a match team card from XML returned by a remote service. ParseSingle
 * and ParseList parse the string, strip namespaces from the root and hand it to GetSingle or
 * GetList, wrapping the outcome in a ServiceResult. A parse error becomes a failed ServiceResult
 * that carries the exception. GetList passes every MatchTeamCardFormation element to GetSingle,
 * which reads the flat fields itself. GetSingle hands the nested parts to FormationDTO,
 * FormationPositionDTO, MatchTeamCardPlayerFormationDTO, MatchTeamCardDTO and TeamClothesDTO.
 * GetSingle and GetList catch their own exceptions and return null instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchTeamCardFormationDTO : BaseDTO
    {
        public int Id { get; set; }

        public MatchTeamCardDTO MatchTeamCard { get; set; }

        public FormationDTO Formation { get; set; }

        public bool ShowForHOPlayer { get; set; }

        public bool ShowOnlyFirstName { get; set; }

        public bool ShowOnlyNickName { get; set; }

        public bool OnlyInternal { get; set; }

        public string FieldImageUrl { get; set; }

        public string FieldBannerImageUrl { get; set; }

        public String ImageUrl { get; set; }

        public string FormationVisibilityText { get; set; }

        public bool FormationVisible { get; set; }

        public List<FormationDTO> Formations { get; set; }

        public List<FormationPositionDTO> FormationPositions { get; set; }

        public List<MatchTeamCardPlayerFormationDTO> PlayerFormations { get; set; }

        public TeamClothesDTO TeamClothes { get; set; }

        /// <summary>
        /// GetSingle builds every parsed instance through this constructor, so each one carries
        /// IsTest from the team formation test setting in Config.
        /// </summary>
        public MatchTeamCardFormationDTO()
        {
            IsTest = Config.Test.TeamFormation;
        }

        #region Standard Methods

        public static ServiceResult<MatchTeamCardFormationDTO> ParseSingle(string xml)
        {
            try
            {
                // XDocument.Parse throws on malformed XML, so a bad payload ends in the catch
                // below and becomes a failed result instead of propagating.
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                // GetSingle never throws; if a field fails to read it returns null, and that null
                // is wrapped here as the result rather than reported as a failure.
                return new ServiceResult<MatchTeamCardFormationDTO>(GetSingle(e));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchTeamCardFormationDTO>(false, ex);
            }
        }

        public static ServiceResult<MatchTeamCardFormationDTO> ParseList(string xml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                return new ServiceResult<MatchTeamCardFormationDTO>(GetList(e));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchTeamCardFormationDTO>(false, ex);
            }
        }

        public static ServiceResult<MatchTeamCardFormationDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                var e = XDocument.Parse(xml).Root.StripNameSpaces();

                // Gives the caller the document that owns the namespace-stripped root, so it can
                // reuse the parsed XML without parsing it again.
                cleanedXml = e.Document;

                return new ServiceResult<MatchTeamCardFormationDTO>(GetList(e));
            }
            catch (Exception ex)
            {
                // An out parameter must be assigned on every path, so the failure path sets it to
                // null.
                cleanedXml = null;

                return new ServiceResult<MatchTeamCardFormationDTO>(false, ex);
            }
        }

        public static MatchTeamCardFormationDTO GetSingle(XContainer xc)
        {
            try
            {
                // All properties are set inside one object initializer, so an exception from any
                // element read discards the whole object and the catch returns null; no partly
                // filled DTO escapes. The list elements are named lFormation, lFormationPosition
                // and lPlayerFormation, apart from the single Formation element.
                return new MatchTeamCardFormationDTO()
                {
                    Id = xc.Element("Id").GetInt(),
                    MatchTeamCard = new MatchTeamCardDTO(xc.Element("MatchTeamCard")),
                    Formation = FormationDTO.GetSingle(xc.Element("Formation")),
                    ShowForHOPlayer = xc.Element("ShowForHOPlayer").GetBoolean(),
                    ShowOnlyFirstName = xc.Element("ShowOnlyFirstName").GetBoolean(),
                    ShowOnlyNickName = xc.Element("ShowOnlyNickName").GetBoolean(),
                    OnlyInternal = xc.Element("OnlyInternal").GetBoolean(),
                    FieldImageUrl = xc.Element("FieldImageUrl").GetString(),
                    FieldBannerImageUrl = xc.Element("FieldBannerImageUrl").GetString(),
                    ImageUrl = xc.Element("ImageUrl").GetString(),
                    Formations = FormationDTO.GetList(xc.Element("lFormation")),
                    FormationPositions = FormationPositionDTO.GetList(xc.Element("lFormationPosition")),
                    PlayerFormations = MatchTeamCardPlayerFormationDTO.GetList(xc.Element("lPlayerFormation")),
                    TeamClothes = new TeamClothesDTO(xc.Element("TeamClothes")),
                    FormationVisibilityText = xc.Element("FormationVisibilityText").GetString(),
                    FormationVisible = xc.Element("FormationVisible").GetBoolean(),
                };
            }
            catch
            {
                return null;
            }
        }

        public static List<MatchTeamCardFormationDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<MatchTeamCardFormationDTO>();

                // Descendants matches at any depth, not only direct children. A null from
                // GetSingle for a failed element is added as an entry, and no matching elements
                // gives an empty list.
                foreach (var x in xe.Descendants("MatchTeamCardFormation"))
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
