/*
 * Reads an id and a RowPoolName text from XML. ParseSingle treats the document root as one item,
 * while ParseList collects every TeamPoolRowTournament element at any depth below the root; both
 * pass each item to GetSingle. Only malformed XML makes the ServiceResult unsuccessful, and
 * failures of single items show up as null values.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class TeamPoolRowTournamentDTO
    {
        public int Id { get; set; }
        public string RowPoolName { get; set; }

        public static ServiceResult<TeamPoolRowTournamentDTO> ParseSingle(string xml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                return new ServiceResult<TeamPoolRowTournamentDTO>(GetSingle(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<TeamPoolRowTournamentDTO>(false, ex);
            }
        }

        public static ServiceResult<TeamPoolRowTournamentDTO> ParseList(string xml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                return new ServiceResult<TeamPoolRowTournamentDTO>(GetList(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<TeamPoolRowTournamentDTO>(false, ex);
            }
        }

        /// <summary>
        /// Any exception while reading the two elements yields null instead of a partial object.
        /// </summary>
        public static TeamPoolRowTournamentDTO GetSingle(XContainer xc)
        {
            try
            {
                return new TeamPoolRowTournamentDTO
                {
                    Id = xc.Element("Id").GetInt(0),
                    RowPoolName = xc.Element("RowPoolName").GetString(""),
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Each matched element adds exactly one entry, null when GetSingle failed for it, so
        /// positions follow document order. The whole call returns null only if enumeration throws.
        /// </summary>
        public static List<TeamPoolRowTournamentDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<TeamPoolRowTournamentDTO>();
                foreach (var item in xe.Descendants("TeamPoolRowTournament"))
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
    }
}
